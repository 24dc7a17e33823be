/*
 * Checks rules that run without a database: the codes user creation returns for bad fields, answer
 * scoring, choice shuffling, answer equality, refusal of malformed search strings, XML round
 * trips, encryption and random text. Each test gets Library's static setup through the
 * constructor.
 */
using System;
using System.Collections.Generic;
using Quran.Api;
using Quran.Data;
using Quran.Data.AdvanceSearch;
using Quran.Data.Bll;
using Quran.Security.Cryptography;
using Xunit;

namespace Quran.Tests
{
    /// <summary>
    /// Rules that need no database.
    /// </summary>
    public class RulesTests
    {
        public RulesTests()
        {
            // Init is empty, but touching Library runs its static constructor, which points user
            // settings at the scratch folder and loads this assembly's config first.
            Library.Init();
        }

        /// <summary>
        /// Each row breaks one field and keeps the others valid, so each return code maps to one
        /// field: 2 for the username, 3 for the password, 4 for the question, 5 for the answer and
        /// 6 for the email.
        /// </summary>
        [Theory]
        [InlineData("ab", "secret", "q?", "a", "x@y.com", 2)]
        [InlineData("reza.k", "abc", "q?", "a", "x@y.com", 3)]
        [InlineData("reza.k", "secret", "", "a", "x@y.com", 4)]
        [InlineData("reza.k", "secret", "q?", "", "x@y.com", 5)]
        [InlineData("reza.k", "secret", "q?", "a", "not-an-email", 6)]
        public void CreateUserRefusesBadFields(string username, string password, string secretQ, string secretA, string email, int code)
        {
            Assert.Equal(code, Api.User.Create(username, password, secretQ, secretA, email));
        }

        [Fact]
        public void AnswerListCountsCorrectAndIncorrectAnswers()
        {
            AnswerList key = new AnswerList { new FourChoiceAnswer(1), new FourChoiceAnswer(3), new SingleChoiceAnswer(true) };
            AnswerList answers = new AnswerList { new FourChoiceAnswer(1), new FourChoiceAnswer(2), new SingleChoiceAnswer(true) };

            // Compared place by place with the key, places 1 and 3 match and place 2 (2 against 3)
            // does not, giving 2 correct and 1 incorrect.
            Assert.Equal(2, AnswerList.CorrectAnswers(answers, key));
            Assert.Equal(1, AnswerList.IncorrectAnswers(answers, key));
            answers.RemoveAt(2);
            // With two answers against a three-entry key, scoring throws, so both lists must have
            // the same length.
            Assert.Throws<InvalidArgumentException>(() => AnswerList.CorrectAnswers(answers, key));
        }

        [Fact]
        public void OrganizeQuestionChoicesReturnsWhereTheCorrectChoiceWent()
        {
            // The correct choice starts first and 1 is passed. The returned 1-based place must
            // point at it after shuffling, and all four choices must remain.
            for (int i = 0; i < 20; i++)
            {
                ChoiceList choices = new ChoiceList { new Choice("right"), new Choice("b"), new Choice("c"), new Choice("d") };
                FourChoiceQuestion question = new FourChoiceQuestion("?", choices);

                int answer = TestGenerationHelper.OrganizeQuestionChoices(question, 1);

                Assert.Equal("right", question.Choices[answer - 1].ChoiceText);
                Assert.Equal(4, question.Choices.Count);
            }

            int[] places = new int[4];
            for (int i = 0; i < 4000; i++)
                places[TestGenerationHelper.OrganizeQuestionChoices(new FourChoiceQuestion("?", new ChoiceList { new Choice("a"), new Choice("b"), new Choice("c"), new Choice("d") }), 1) - 1]++;
            // 4000 shuffles give an expected 1000 per place, and 850 to 1150 allows 15% either
            // way.
            Assert.All(places, n => Assert.InRange(n, 850, 1150));   // each place about a quarter of the time
        }

        [Fact]
        public void EqualAnswersAreOneInAHashSet()
        {
            // Two separately built answers with the same value count once, so Equals and
            // GetHashCode both go by value.
            Assert.Single(new HashSet<Answer> { new SingleChoiceAnswer(true), new SingleChoiceAnswer(true) });
            Assert.Single(new HashSet<Answer> { new FourChoiceAnswer(2), new FourChoiceAnswer(2) });
        }

        [Theory]
        [InlineData("word")]
        [InlineData("word:a&b")]
        public void AdvancedSearchRefusesMalformedSearchStrings(string searchString)
        {
            // The test expects a FormatException rather than a file error, so the search string is
            // rejected before anything at the path is used.
            Assert.Throws<FormatException>(() => new AdvanceSearchManager().searchRequest(searchString, "/nonexistent"));
        }

        [Fact]
        public void XmlFormatterRoundTripsAnAnswerList()
        {
            AnswerList answers = new AnswerList { new FourChoiceAnswer(4), new SingleChoiceAnswer(false, "نمی‌دانم") };

            AnswerList read;
            XmlFormatter.Deserialize(XmlFormatter.Serialize(answers), out read);

            // read is built anew from the XML, so == passing means AnswerList compares by
            // contents, not by reference.
            Assert.True(read == answers);
            Assert.Equal(4, read[0].AnswerValue);
            Assert.Equal("نمی‌دانم", read[1].AnswerText);
        }

        [Fact]
        public void EncryptorDecryptsWhatItEncrypted()
        {
            byte[] salt = Encryptor.GenerateRandomSalt(16);
            // Decrypting needs the same key and the same salt as encrypting, and a zero-length
            // salt is refused.
            string cipher = Encryptor.Encrypt("بسم الله", "key", salt);

            Assert.NotEqual("بسم الله", cipher);
            Assert.Equal("بسم الله", Encryptor.Decrypt(cipher, "key", salt));
            Assert.Throws<ArgumentOutOfRangeException>(() => Encryptor.GenerateRandomSalt(0));
        }

        [Fact]
        public void RandomTextHasTheRequestedLength()
        {
            // Fifty runs give the default 4 to 6 letter-or-digit length a fair chance to show its
            // range, and an explicit length is returned exactly.
            for (int i = 0; i < 50; i++)
            {
                string text = RandomText.Generate();
                Assert.InRange(text.Length, 4, 6);
                Assert.Matches("^[a-zA-Z0-9]+$", text);
            }
            Assert.Equal(9, RandomText.Generate(9).Length);
        }
    }
}
