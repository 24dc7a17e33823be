// A short example of the Quran library as its caller uses it: it registers a user, logs in and creates a personal
// profile, reads a page of the Quran with a verse's tafsir and translation, runs an advanced search, adds and lists a
// note, and takes the first step of the pre-test, printing what comes back. Its App.config points the library at the
// database; its own folder is the appPath where the search indexes are (db/setup.sh writes them).
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Quran.Api;
using Quran.Data;
using PersonalProfile = Quran.Api.PersonalProfile;
using User = Quran.Api.User;

class Program
{
    static void Main()
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        string appPath = AppDomain.CurrentDomain.BaseDirectory;
        string username = "reader" + DateTime.Now.ToString("HHmmssff");

        Console.WriteLine("Register " + username + ": " + User.Create(username, "secret1", "نام مادر؟", "مریم", username + "@example.com"));
        Console.WriteLine("Log in: " + Authenticator.Authenticate(username, "secret1"));

        // The personal profile logs failures with the address of the HTTP request, which a web front end hands in.
        HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", appPath, "", "", TextWriter.Null));
        PersonalProfile profile = new PersonalProfile(appPath);
        Console.WriteLine("Personal profile: " + profile.Create("رضا", "کریمی", "کارشناسی", null, "09121234567", null, null, 98,
            "تهران", Quran.Gender.Male, "1360/05/12"));
        HttpContext.Current = null;

        QuranContents contents = new QuranContents();
        foreach (Chapter chapter in contents.GetPageVersesWithWords(1))
            foreach (Verse verse in chapter.Verses)
                Console.WriteLine(chapter.Name + " " + verse.VerseNumber + ": " + verse.Text);
        Tafsir tafsir = contents.GetTafsirFromBook(1, 1);
        Console.WriteLine("Tafsir of 1-1 in " + tafsir.Book.Name + ": " + tafsir.Text);
        Console.WriteLine("Translation of 1-1: " + contents.GetForTranslator(1, 1).Translation);

        foreach (WordSubjectsSearch found in new AdvancedSearch(appPath).SearchRequest("word:الله"))
            Console.WriteLine("Search for الله: " + found.VerseInf + " " + found.VerseText);

        UserNote notes = new UserNote();
        notes.Create("معنای رحمان را مرور کنم", "1-3", "review");
        foreach (UserNotes note in notes.GetAllNotes())
            Console.WriteLine("Note at " + note.Location + ": " + note.Text);

        QuestionList questions = new PreTest(appPath).Proceed(XmlFormatter.Serialize(new AnswerList()));
        Console.WriteLine("Pre-test, " + questions.Count + " questions; the first: " + questions[0].QuestionText);
        foreach (Choice choice in questions[0].Choices)
            Console.WriteLine("  - " + choice.ChoiceText);
    }
}
