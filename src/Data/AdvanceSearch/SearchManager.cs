/*
 * Runs Lucene.Net searches over on-disk indexes under appPath, for verse lookup and for subject
 * autocomplete. PrimarySearchRequest splits the query into words. AllFieldSearch expands each word
 * into candidate spellings from the WordMeaning index, from WordManager's related words and from
 * the word itself. SearchPassedWordsInVerseText then ANDs one OR-group per word against the Index
 * folder, with optional word-class filters built by GetFilters and GenerateQuery, and
 * SubjectsSearch narrows the verses to a chosen subject. Each search helper opens its own
 * directory and reader and disposes both in a finally block, so no index handle outlives a call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Util;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Quran.Data.Bll;

namespace Quran.Data.AdvanceSearch
{
    public class SearchManager
    {
        /// <summary>
        /// When the subject id has no documents in SubjecsIndex, every verse hit is returned.
        /// Otherwise a verse is kept only when its vid string equals a subject document's verseId,
        /// and it is added once per matching subject document. Example: subjects with verseId 5 and
        /// 9 and hits for vids 5 and 7 return only verse 5.
        /// </summary>
        public WordSubjectsList PrimarySearchRequest(string searchString,int subjectId,int gender,int type,int adad,bool isPersianChar,string appPath)
        {
            // Splitting on a single space means consecutive spaces produce empty items, and these
            // are searched like any other word.
            string[] searchItems = searchString.Split(' ');
            List<KeyValuePair<string, List<string>>> wordsMeaning = AllFieldSearch(searchItems, appPath); //First level search: wordMeanings
            List<Pair> list = SearchPassedWordsInVerseText(wordsMeaning,subjectId,gender,type,adad,appPath);
            // subjectId is converted to text so it can be matched against the id term in
            // SubjecsIndex.
            List<Document> subjectSearchDocs = SubjectsSearch(subjectId.ToString(), appPath);
            WordSubjectsList wordSubjects=new WordSubjectsList();
            if (subjectSearchDocs.Count == 0)
            {
                foreach (Pair item in list)
                {
                    // Each Pair from the verse search carries the Lucene Document in First and its
                    // List<int> of word positions in Second.
                    Document doc = (Document)item.First;
                    List<int> positions = (List<int>)item.Second;
                    int vid = Convert.ToInt32(doc.Get("vid").ToString());
                    string vText = doc.Get("verseText").ToString();
                    string vInf = doc.Get("verseInf").ToString();
                    // The translation comes from a separate VerseManager call for each verse,
                    // passing 1 as the second argument.
                    WordSubjectsSearch wordSubject = new WordSubjectsSearch(vid, vText, vInf, 
                        new VerseManager().GetForTranslator(vid,1).Translation, positions);
                    wordSubjects.Add(wordSubject);
                }
            }
            else if (subjectSearchDocs.Count != 0)
            {
                foreach (Pair item in list)
                {
                    Document doc = (Document)item.First;
                    List<int> positions = (List<int>)item.Second;
                    foreach (Document docSubject in subjectSearchDocs)
                    {
                        // Compares stored string values, so "5" and "05" would not match.
                        if (docSubject.Get("verseId") == doc.Get("vid"))
                        {
                            int vid = Convert.ToInt32(doc.Get("vid").ToString());
                            string vText = doc.Get("verseText").ToString();
                            string vInf = doc.Get("verseInf").ToString();
                            WordSubjectsSearch wordSubject = new WordSubjectsSearch(vid, vText, vInf,
                                new VerseManager().GetForTranslator(vid, 1).Translation, positions);
                            wordSubjects.Add(wordSubject);
                        }                            
                    }
                }
            }
            return wordSubjects;
        }
        public SubjectList SubjectAutoComplete(string subject,string appPath)
        {
            string[] subjectItems = subject.Split(' ');
            List<Document> list = SubjectsSearchAutoComplete(subjectItems, appPath);
           SubjectList subjectList = new SubjectList();
            foreach (Document doc in list)
            {
                int id = Convert.ToInt32(doc.Get("id"));
                string name = doc.Get("name");
                Subject subjectObj=new Subject(id,name);
                subjectList.Add(subjectObj);
            }
            return subjectList;
        }
        /// <summary>
        /// Builds one BooleanQuery in which each passedWords entry is a MUST clause holding one
        /// SHOULD clause per candidate string, so a verse must match at least one candidate from
        /// every entry. Hits are collected up to the index size and deduplicated by verseInf,
        /// keeping the first hit, then each is paired with the positions of all marking words in
        /// its verseTextPersianChar.
        /// </summary>
        private List<Pair> SearchPassedWordsInVerseText(List<KeyValuePair<string, List<string>>> passedWords, int subjectId, int gender, int type, int adad, string appPath)
        {
            List<Pair> retList =new List<Pair>();  
            string path = appPath + "\\Index";
            Directory directory = FSDirectory.Open(path);
            DirectoryReader reader = null;
            // Keyed by verseInf, so a verse hit more than once is kept once; Hashtable enumeration
            // order is unspecified, so the returned list is not in score order.
            Hashtable hshList = new Hashtable();
            try
            {
                reader = DirectoryReader.Open(directory);
                IndexSearcher searcher = new IndexSearcher(reader);
                BooleanQuery bq = new BooleanQuery();
                List<string> wordsForMarking = new List<string>();
                int wordIndex = 0;
                foreach (KeyValuePair<string,List<string>> dict in passedWords)
                {   
                    BooleanQuery bqOrPassedWords = new BooleanQuery();
                    foreach (string str in dict.Value)
                    {
                        // Slashes are removed only from the copy used for marking; the query below
                        // escapes the original string.
                        string newString = str.Replace("/", "");
                        wordsForMarking.Add(newString);
                        // A new analyzer and parser are built for each candidate; GetFilters
                        // throws ArgumentOutOfRangeException for ids outside its ranges, and the
                        // finally block still disposes the reader.
                        Analyzer analyzerVerseText = new StandardAnalyzer(LuceneVersion.LUCENE_48);
                        QueryParser qpVerseText = new QueryParser(LuceneVersion.LUCENE_48, "verseInf", analyzerVerseText);
                        string typeQuery = GetFilters("typeOfWord", type);
                        string genderQuery = GetFilters("genderOfWord", gender);
                        string adadQuery = GetFilters("adadOfWord", adad);
                        // For every entry but the last, the two characters backslash and slash are
                        // appended to the escaped candidate, which the classic parser reads as a
                        // literal slash. Example: with two entries, candidate x of the first
                        // becomes x\/ and candidate x of the second stays x.
                        if (wordIndex != passedWords.Count-1)
                        {
                            string queryString = GenerateQuery(QueryParserBase.Escape(str) + "\\/", typeQuery, genderQuery, adadQuery);
                            Query q = qpVerseText.Parse(queryString);
                            bqOrPassedWords.Add(q, Occur.SHOULD);
                        }
                        else
                        {
                            string queryString = GenerateQuery(QueryParserBase.Escape(str), typeQuery, genderQuery, adadQuery);
                            Query q = qpVerseText.Parse(queryString);
                            bqOrPassedWords.Add(q, Occur.SHOULD);
                        }
                    }
                    bq.Add(bqOrPassedWords, Occur.MUST);
                    wordIndex++;
                }
                // Math.Max(1, MaxDoc) asks for every document as a possible hit while keeping the
                // count positive, since Search needs at least 1, even on an empty index.
                TopDocs hits = searcher.Search(bq, Math.Max(1, searcher.IndexReader.MaxDoc));
                List<int> locs = null;
                for (int i = 0; i < hits.ScoreDocs.Length; i++)
                {
                    Document doc = searcher.Doc(hits.ScoreDocs[i].Doc);
                    string key = doc.Get("verseInf");
                    if (!hshList.ContainsKey(key))
                    {
                        locs = new List<int>();
                        Pair p = new Pair();
                        string verseWithPersianChar = doc.Get("verseTextPersianChar");
                        // Positions are appended per marking word in order, so a word listed twice
                        // adds its positions twice.
                        foreach (string word in wordsForMarking)
                        {
                            foreach (int loc in GetWordLocationInVerse(word, verseWithPersianChar))
                            {
                                locs.Add(loc);
                            }
                        }
                        p.First = doc;
                        p.Second = locs;
                        hshList[key] = p;
                    }
                }
                foreach (Pair pair in hshList.Values)
                {
                    retList.Add(pair);
                }  
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                // The directory is disposed after the reader whether or not the search threw.
                directory.Dispose();
            }
            return retList;
        }
        
        /// <summary>
        /// For each search item, adds to resultForMarking the wordPersian value of every
        /// WordMeaning hit, the related words WordManager returns for the item as a root, and the
        /// item itself, then adds a pair keyed "word" that holds resultForMarking, the list
        /// declared before the loop.
        /// </summary>
        private List<KeyValuePair<string, List<string>>> AllFieldSearch(string[] searchItems, string appPath)
        {
            List<KeyValuePair<string, List<string>>> retList=new List<KeyValuePair<string, List<string>>>();
            List<string> resultForMarking = new List<string>();
            foreach (string searchItem in searchItems)
            {
                List<Document> list = WordMeaningSearch(searchItem, appPath);
                if (list.Count != 0)
                {
                    foreach (Document doc in list)
                    {
                        string wordPersian = doc.Get("wordPersian");
                        resultForMarking.Add(wordPersian);
                    }
                }
                List<string> relatedWords = new WordManager().GetRelatedWordsForStringRoot(searchItem);
                if (relatedWords.Count != 0)
                {
                    foreach (string Word in relatedWords)
                    {
                        resultForMarking.Add(Word);
                    }
                }
                resultForMarking.Add(searchItem);
                // For all the Passed Search words
                KeyValuePair<string, List<string>> WordResultForMarking =
                    new KeyValuePair<string, List<string>>("word",resultForMarking );
                retList.Add(WordResultForMarking);
            }
            return retList;
        }
        /// <summary>
        /// An empty filter drops its clause, and exactly one of the eight branches fits any
        /// combination, so res is never returned empty. Filter labels are inserted unescaped.
        /// Example: item k with typeW "", genderW g and adadW "" gives "verseTextPersianChar:k AND
        /// wordPerChar:k ~0.8  AND genderOfWord:g".
        /// </summary>
        private string GenerateQuery(string item,string typeW,string genderW,string adadW)
        {
            string res = "";
            if (typeW != "" && genderW != "" && adadW != "")
            {
                res =
                    "verseTextPersianChar:" + item + " AND wordPerChar:" + item +
                    " ~0.8  AND typeOfWord:" + typeW +
                    " AND genderOfWord:" + genderW + " AND adadOfWord:" + adadW;
            }
            if (typeW == "" && genderW != "" && adadW != "")
            {
                res =
                    "verseTextPersianChar:" + item + " AND wordPerChar:" + item +
                    " ~0.8  AND genderOfWord:" + genderW + " AND adadOfWord:" + adadW;
            }
            if (typeW != "" && genderW != "" && adadW == "")
            {
                res =
                    "verseTextPersianChar:" + item + " AND wordPerChar:" + item +
                    " ~0.8  AND typeOfWord:" + typeW + " AND genderOfWord:" + genderW;
            }
            if (typeW != "" && genderW == "" && adadW != "")
            {
                res =
                    "verseTextPersianChar:" + item + " AND wordPerChar:" + item +
                    " ~0.8  AND typeOfWord:" + typeW + " AND adadOfWord:" + adadW;
            }
            if (typeW != "" && genderW == "" && adadW == "")
            {
                res =
                    "verseTextPersianChar:" + item + " AND wordPerChar:" + item +
                    " ~0.8  AND typeOfWord:" + typeW;
            }
            if (typeW == "" && genderW != "" && adadW == "")
            {
                res =
                    "verseTextPersianChar:" + item + " AND wordPerChar:" + item +
                    " ~0.8  AND genderOfWord:" + genderW;
            }
            if (typeW == "" && genderW == "" && adadW != "")
            {
                res =
                    "verseTextPersianChar:" + item + " AND wordPerChar:" + item +
                    " ~0.8  AND adadOfWord:" + adadW;
            }
            if (typeW == "" && genderW == "" && adadW == "")
            {
                res =
                    "verseTextPersianChar:" + item + " AND wordPerChar:"+item+" ~0.8 ";
            }
            return res;
        }
        /// <summary>
        /// For the three known fields, an empty value returns false even for key 0; key 0 otherwise
        /// accepts any value, and each other listed key accepts only the label GetFilters returns
        /// for that same key. A key without a case throws ArgumentOutOfRangeException, and an
        /// unknown field returns false.
        /// </summary>
        private bool ValidateFilters(string field,KeyValuePair<int,string> kvp)
        {
            if (field == "typeOfWord")
            {
                int key = kvp.Key;
                string value = kvp.Value;
                if (value == "")
                    return false;
                switch (key)
                {
                    case 0:
                        {
                            return true;
                        }
                    case 1:
                        {
                            if (value == "اسم")
                                return true;
                            else
                                return false;
                        }
                    case 2:
                        {
                            if (value == "فعل")
                                return true;
                            else
                                return false;
                        }
                    case 3:
                        {
                            if (value == "حرف")
                                return true;
                            else
                                return false;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            if (field == "genderOfWord")
            {
                int key = kvp.Key;
                string value = kvp.Value;
                if (value == "")
                    return false;
                switch (key)
                {
                    case 0:
                        {
                            return true;
                        }
                    case 1:
                        {
                            if (value == "مذکر")
                                return true;
                            else
                                return false;
                        }
                    case 2:
                        {
                            if (value == "مونث")
                                return true;
                            else
                                return false;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            if (field == "adadOfWord")
            {
                int key = kvp.Key;
                string value = kvp.Value;
                if (value == "")
                    return false;
                switch (key)
                {
                    case 0:
                        {
                            return true;
                        }
                    case 1:
                        {
                            if (value == "مفرد")
                                return true;
                            else
                                return false;
                        }
                    case 2:
                        {
                            if (value == "مثنی")
                                return true;
                            else
                                return false;
                        }
                    case 3:
                        {
                            if (value == "جمع")
                                return true;
                            else
                                return false;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            return false;
        }
        /// <summary>
        /// Maps a filter id to the stored label for that field; 0 returns an empty string, which
        /// GenerateQuery treats as no filter. typeOfWord and adadOfWord accept 0 to 3 and
        /// genderOfWord 0 to 2; other ids throw ArgumentOutOfRangeException, and an unknown field
        /// returns an empty string.
        /// </summary>
        private string GetFilters(string field,int fieldId)
        {
            if (field == "typeOfWord")
            {
                switch (fieldId)
                {
                    case 0:
                        {
                            return "";
                        }
                    case 1:
                        {
                            return "اسم";
                        }
                    case 2:
                        {
                            return "فعل";
                        }
                    case 3:
                        {
                            return "حرف";
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            if (field == "genderOfWord")
            {
                switch (fieldId)
                {
                    case 0:
                        {
                            return "";
                        }
                    case 1:
                        {
                            return "مذکر";
                        }
                    case 2:
                        {
                            return "مونث";
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            if (field == "adadOfWord")
            {
                switch (fieldId)
                {
                    case 0:
                        {
                            return "";
                        }
                    case 1:
                        {
                            return "مفرد";
                        }
                    case 2:
                        {
                            return "مثنی";
                        }
                    case 3:
                        {
                            return "جمع";
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            return "";
        }
        /// <summary>
        /// Returns zero-based indexes of exact, case-sensitive matches among space-separated
        /// tokens; for example, word "a" in verse "a b a" gives [0, 2], and a token with attached
        /// punctuation does not match.
        /// </summary>
        private List<int> GetWordLocationInVerse(string word, string verse)
        {
            List<int> locs = new List<int>();
            string[] words = verse.Split(' ');
            for (int i=0;i<words.GetLength(0);i++)
            {
                if (words[i] == word)
                    locs.Add(i);
            }
            return locs;
        }
        /// <summary>
        /// Matches any meaning term containing wordMeaning through a WildcardQuery with "*" on both
        /// sides, built directly rather than parsed, so the text is not analyzed and must match the
        /// indexed form apart from the wildcards; every hit is returned.
        /// </summary>
        private List<Document> WordMeaningSearch(string wordMeaning,string appPath)
        {
            List<Document> list = new List<Document>();
            string path = appPath + "\\WordMeaning";
            Directory directory = FSDirectory.Open(path);
            DirectoryReader reader = null;
            try
            {
                reader = DirectoryReader.Open(directory);
                IndexSearcher searcher = new IndexSearcher(reader);
                Term term=new Term("meaning","*"+wordMeaning+"*");
                Query query=new WildcardQuery(term);

                TopDocs hits = searcher.Search(query, Math.Max(1, searcher.IndexReader.MaxDoc));
                for (int i = 0; i < hits.ScoreDocs.Length; i++)
                {
                    list.Add( searcher.Doc(hits.ScoreDocs[i].Doc));
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                directory.Dispose();
            }
            return list;
        }
        /// <summary>
        /// Every non-empty token must appear inside the subject name, with one substring wildcard
        /// per token joined as MUST clauses. At most 16 documents are returned: 40 hits give 16 and
        /// 5 hits give 5.
        /// </summary>
        private List<Document> SubjectsSearchAutoComplete(string [] subjects,string appPath)
        {
            List<Document> list = new List<Document>();
            string path = appPath + "\\SubjectAutoComplete";
            Directory directory = FSDirectory.Open(path);
            DirectoryReader reader = null;
            try
            {
                reader = DirectoryReader.Open(directory);
                IndexSearcher searcher = new IndexSearcher(reader);
                BooleanQuery booleanQuery = new BooleanQuery();
                // MaxClauseCount is static, so raising it here affects every BooleanQuery in the
                // process.
                BooleanQuery.MaxClauseCount = 100000;
                for (int i = 0; i < subjects.GetLength(0); i++)
                {
                    if (subjects[i] != "")
                    {
                        Term term=new Term("name","*"+subjects[i]+"*");
                        Query query=new WildcardQuery(term);
                        booleanQuery.Add(query, Occur.MUST);
                    }
                }
                TopDocs hits = searcher.Search(booleanQuery, Math.Max(1, searcher.IndexReader.MaxDoc));
                if (hits.ScoreDocs.Length > 16)
                {
                    for (int i = 0; i < 17; i++)
                    {
                        if (i < 16)
                        {
                            list.Add(searcher.Doc(hits.ScoreDocs[i].Doc));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < hits.ScoreDocs.Length; i++)
                    {
                        if (i < 16)
                        {
                            list.Add(searcher.Doc(hits.ScoreDocs[i].Doc));
                        }
                    }
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                directory.Dispose();
            }
            return list;
        }
        /// <summary>
        /// A FuzzyQuery with a maximum edit distance of 0 matches only the exact id term, so
        /// subjectId "12" does not match "120".
        /// </summary>
        private List<Document> SubjectsSearch(string subjectId, string appPath)
        {
            List<Document> list = new List<Document>();
            string path = appPath + "\\SubjecsIndex";
            Directory directory = FSDirectory.Open(path);
            DirectoryReader reader = null;
            try
            {
                reader = DirectoryReader.Open(directory);
                IndexSearcher searcher = new IndexSearcher(reader);
                Term term = new Term("id", subjectId);
                Query query = new FuzzyQuery(term, 0);

                TopDocs hits = searcher.Search(query, Math.Max(1, searcher.IndexReader.MaxDoc));
                for (int i = 0; i < hits.ScoreDocs.Length; i++)
                {
                    list.Add(searcher.Doc(hits.ScoreDocs[i].Doc));
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                directory.Dispose();
            }
            return list;
        }
        public WordSubjectsList AdvancedSearchRequest(string searchString, int subjectId, int gender, int type, int adad, bool isPersianChar)
        {
            return null;
        }
        /// <summary>
        /// Expects tokens separated by '/', each shaped word#category#conj; "w#c#and" yields a Pair
        /// whose First is (w, c) and whose Second is "and". Any token without exactly three parts
        /// throws ArgumentException, including an empty input or one with a trailing '/'.
        /// </summary>
        private List<Pair> ParseSearchString(string searchString)
        {
            List<Pair> returnVal = new List<Pair>();
            var toks = from string tok in searchString.Split('/') select tok;
            foreach (string tok in toks)
            {
                string[] subToks = tok.Split('#');
                if (subToks.GetLength(0) != 3)
                    throw new ArgumentException("Invalid search string format");
                string word = subToks[0];
                string category = subToks[1];
                string conj = subToks[2];
                KeyValuePair<string, string> pair = new KeyValuePair<string, string>(word, category);
                Pair p=new Pair();
                p.First = pair;
                p.Second = conj;
                returnVal.Add(p);
            }
            return returnVal;
        }
    }
}
