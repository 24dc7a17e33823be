/*
 * Parses a '#'-separated advanced search string into per-attribute value lists. It runs the root,
 * word and word-meaning values as one Lucene query against the word index, and optionally searches
 * a separate subject index. It then filters and joins the hits into a WordSubjectsList.
 * getAttrIndex maps each attribute to slots 0 to 6 of parallel arrays, so every array shares that
 * order. Type, gender and adad never reach Lucene; they are matched against stored fields after
 * the search, and both indexes are opened and disposed within the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using System.Collections;
using Lucene.Net.Store;
using Lucene.Net.Search;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Util;

namespace Quran.Data.AdvanceSearch
{
    // Pre Condition:
    //  name of attributes in search string:
    //      subject, root, word, wordmeaning, type, gender, adad
    //  format of search string:
    //      each attribute has the form "attr_name: search_string" for example "root: dd Wq\l"
    //  attributes are separated by '#'
    //  word clause types:
    //      AND: '&' , OR: '|'
    //  sample search string:
    //      word:+(zxq0)#root:+(3!* 882 ‰4q0)#wordmeaning:+(mgen XLq)#type:+(zmy`)#gender:+(]%#)#adad:+(jm`)
    //      
    // has functions that returns search results from different levels
    public class AdvanceSearchManager
    {
        /// <summary>
        /// Returns one entry per matching word hit, or one per word hit and subject pair sharing a
        /// verse when a subject is given. appPath is the folder holding the WordIndex and
        /// SubjecsIndex directories. Throws FormatException for a segment without exactly one ':'
        /// or with an unknown attribute name.
        /// </summary>
        public WordSubjectsList searchRequest(string searchString, string appPath)
        {
            // Empty entries are dropped, so "a##b" or a trailing '#' produce no extra segments.
            string[] searchesForAttrs = searchString.Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // init
            StringCollection[] wordParams = new StringCollection[7];
            for (int i = 0; i < wordParams.Length; i++)
            {
                wordParams[i] = new StringCollection();
            }

            // Indexed by getAttrIndex position (subject 0, root 1, word 2, wordmeaning 3, type 4,
            // gender 5, adad 6). sign marks a '^'-prefixed attribute as required, and
            // clauseEnability marks which attributes appeared at all.
            bool[] sign = new bool[7];
            bool[] clauseEnability = new bool[7];
            SearchClauseType[] types = new SearchClauseType[7];

            foreach (string s in searchesForAttrs) // for each line in search string
            {
                // A leading '^' makes this attribute's clause MUST instead of SHOULD below; Trim
                // also strips any '^' at the end of the segment.
                bool clauseSign = s.StartsWith("^");
                string search = s.Trim('^');
                // A value that itself contains ':' splits into more than two parts and is
                // rejected.
                string[] v = search.Split(':');

                if (v.Length != 2)
                    throwSearchStringFormatException();

                string attrName = v[0];
                // The name is lowercased but not trimmed, so "Root" matches while " root" does
                // not.
                int attrIndex = getAttrIndex(attrName);
                if (attrIndex == -1)
                    throwSearchStringFormatException();

                // The leading character picks how several values combine: '&' gives AND and '|'
                // gives OR. A value with no leading operator must be a single term and defaults to
                // AND. Example: "root:|a|b" gives OR with values a and b, while "root:a&b" throws.
                if (v[1].StartsWith("&"))
                {
                    types[attrIndex] = SearchClauseType.AND;
                }
                else if (v[1].StartsWith("|"))
                {
                    types[attrIndex] = SearchClauseType.OR;
                }
                else 
                {
                    if (v[1].Contains("&") || v[1].Contains("|"))
                        throwSearchStringFormatException();
                    else
                    {
                        types[attrIndex] = SearchClauseType.AND;
                    }
                }

                // add to clause enability list
                clauseEnability[attrIndex] = true;

                // add to sign list
                sign[attrIndex] = clauseSign;

                // fill param list for word with value
                string[] realValues = v[1].Trim('&', '|').Split("&|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Values are split on both '&' and '|', whichever was chosen as the operator. A
                // repeated attribute appends its values to the same list, while its later sign and
                // operator overwrite the earlier ones.
                for (int k = 0; k < realValues.Length; k++)
                {
                    wordParams[attrIndex].Add(realValues[k]);
                }
            }

            // Word-index documents matched by root, word or word meaning; this stays empty when
            // none of those three attributes was given.
            List<Document> results = new List<Document>();
            // Maps subject id to subject document; it stays null unless a subject attribute was
            // given, and being non-null selects the join branch below.
            Hashtable subjectResult = null;

            // start the search in lucene

            string INDEX_DIR = appPath + @"\WordIndex";

            // Use default FS Lock instead of the SimpleFSLock for getting the DIR
            Lucene.Net.Store.Directory fsDir = FSDirectory.Open(INDEX_DIR);
            // A failed Open leaves reader null, so finally disposes only what was opened, reader
            // before directory.
            DirectoryReader reader = null;
            try
            {
                reader = DirectoryReader.Open(fsDir);
                IndexSearcher wordSearcher = new IndexSearcher(reader);

                Analyzer analyzer = new Lucene.Net.Analysis.Standard.StandardAnalyzer(LuceneVersion.LUCENE_48);

                // Each of root, word and wordmeaning joins its values into query-parser text with
                // the operator, then parses it against its own field with the standard analyzer.
                // Example: values a, b with OR give "a OR b".
                BooleanQuery rootQuery = new BooleanQuery();
                int rootIndex = getAttrIndex("root");
                if (clauseEnability[rootIndex])
                {
                    string clauseType = types[rootIndex] == SearchClauseType.AND ? " AND " : " OR ";
                    string finalRootString = "";
                    for (int k = 0; k < wordParams[rootIndex].Count; k++)
                    {
                        if (k > 0)
                            finalRootString += clauseType;
                        finalRootString += wordParams[rootIndex][k];
                    }
                    QueryParser rootParser = new QueryParser(LuceneVersion.LUCENE_48, "root", analyzer);
                    Query localRootQuery = rootParser.Parse(finalRootString);
                    if (sign[rootIndex])
                        rootQuery.Add(localRootQuery, Occur.MUST);
                    else
                        rootQuery.Add(localRootQuery, Occur.SHOULD);
                }

                // Same pattern as root, on the wordPersianChar field.
                BooleanQuery wordQuery = new BooleanQuery();
                int wordIndex = getAttrIndex("word");
                if (clauseEnability[wordIndex])
                {
                    string clauseType = types[wordIndex] == SearchClauseType.AND ? " AND " : " OR ";
                    string finalWordString = "";
                    for (int k = 0; k < wordParams[wordIndex].Count; k++)
                    {
                        if (k > 0)
                            finalWordString += clauseType;
                        finalWordString += wordParams[wordIndex][k];
                    }
                    QueryParser wordParser = new QueryParser(LuceneVersion.LUCENE_48, "wordPersianChar", analyzer);
                    Query localWordQuery = wordParser.Parse(finalWordString);
                    if (sign[wordIndex])
                        wordQuery.Add(localWordQuery, Occur.MUST);
                    else
                        wordQuery.Add(localWordQuery, Occur.SHOULD);
                }

                // Same pattern again, on the wordMeaning field.
                BooleanQuery wordMeaningQuery = new BooleanQuery();
                int wordMeaningIndex = getAttrIndex("wordmeaning");
                if (clauseEnability[wordMeaningIndex])
                {
                    string clauseType = types[wordMeaningIndex] == SearchClauseType.AND ? " AND " : " OR ";
                    string finalWordMeaningString = "";
                    for (int k = 0; k < wordParams[wordMeaningIndex].Count; k++)
                    {
                        if (k > 0)
                            finalWordMeaningString += clauseType;
                        finalWordMeaningString += wordParams[wordMeaningIndex][k];
                    }
                    QueryParser wordMeaningParser = new QueryParser(LuceneVersion.LUCENE_48, "wordMeaning", analyzer);
                    Query localWordMeaningQuery = wordMeaningParser.Parse(finalWordMeaningString);
                    if (sign[wordMeaningIndex])
                        wordMeaningQuery.Add(localWordMeaningQuery, Occur.MUST);
                    else
                        wordMeaningQuery.Add(localWordMeaningQuery, Occur.SHOULD);
                }

                // The enabled clauses are combined into one query. By BooleanQuery rules, '^'
                // attributes must match; unmarked ones are optional when any '^' clause exists,
                // but at least one of them must match when none does.
                if (clauseEnability[rootIndex] || clauseEnability[wordIndex] || clauseEnability[wordMeaningIndex])
                {
                    BooleanQuery wordBQuery = new BooleanQuery();

                    if (clauseEnability[rootIndex])
                        wordBQuery.Add(rootQuery, sign[rootIndex] ? Occur.MUST : Occur.SHOULD);
                    if (clauseEnability[wordIndex])
                        wordBQuery.Add(wordQuery, sign[wordIndex] ? Occur.MUST : Occur.SHOULD);
                    if (clauseEnability[wordMeaningIndex])
                        wordBQuery.Add(wordMeaningQuery, sign[wordMeaningIndex] ? Occur.MUST : Occur.SHOULD);  

                    // Asks for as many hits as the index holds, kept at least 1 so an empty index
                    // does not request zero hits; only the first 100 by score are loaded.
                    TopDocs wordHits = wordSearcher.Search(wordBQuery, Math.Max(1, wordSearcher.IndexReader.MaxDoc));
                    for (int i = 0; i < wordHits.ScoreDocs.Length && i < 100; i++)
                    {
                        results.Add(wordSearcher.Doc(wordHits.ScoreDocs[i].Doc));
                    }
                }
                // The subject query runs against a separate index through SubjectsSearch, called
                // while the word reader is still open.
                BooleanQuery wordIndexSubjectQuery = new BooleanQuery();
                int subjectIndex = getAttrIndex("subject");
                if (clauseEnability[subjectIndex])
                {
                    string clauseType = types[subjectIndex] == SearchClauseType.AND ? " AND " : " OR ";
                    string finalSubjectString = "";
                    for (int k = 0; k < wordParams[subjectIndex].Count; k++)
                    {
                        if (k > 0)
                            finalSubjectString += clauseType;
                        finalSubjectString += wordParams[subjectIndex][k];
                    }
                    QueryParser subjectParser = new QueryParser(LuceneVersion.LUCENE_48, "name", analyzer);
                    Query localSubjectQuery = subjectParser.Parse(finalSubjectString);
                    if (sign[subjectIndex])
                        wordIndexSubjectQuery.Add(localSubjectQuery, Occur.MUST);
                    else
                        wordIndexSubjectQuery.Add(localSubjectQuery, Occur.SHOULD);
                    subjectResult = SubjectsSearch(wordIndexSubjectQuery, appPath);
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                fsDir.Dispose();
            }
            
            //finally filter the results by other attributes(if any set)
            int typeIndex = getAttrIndex("type");
            int genderIndex = getAttrIndex("gender");
            int adadIndex = getAttrIndex("adad");
            WordSubjectsList wordList = new WordSubjectsList();
            // Without a subject, each word hit passes through the type, gender and adad filters
            // and gets subject id -1 and name "-1". The filters are exact, case-sensitive
            // membership tests on stored fields. A document passes if its value equals any listed
            // value, whatever operator or '^' was given.
            if (subjectResult == null)
            {
                foreach (Document result in results)
                {
                    int id = Convert.ToInt32(result.Get("id").ToString());
                    int verseId = Convert.ToInt32(result.Get("vId").ToString());
                    string versetext = result.Get("Versetext").ToString();
                    string verseInf = result.Get("VerseInf").ToString();
                    string wordStr = result.Get("name").ToString();
                    string wordType = result.Get("typeOfWord").ToString();
                    string wordGender = result.Get("genderOfWord").ToString();
                    string wordAdad = result.Get("adadOfWord").ToString();
                    if (clauseEnability[typeIndex] && !wordParams[typeIndex].Contains(wordType))
                        continue;
                    if (clauseEnability[genderIndex] && !wordParams[genderIndex].Contains(wordGender))
                        continue;
                    if (clauseEnability[adadIndex] && !wordParams[adadIndex].Contains(wordAdad))
                        continue;
                    WordSubjectsSearch wss = new WordSubjectsSearch(id, verseId, -1, "-1", versetext, verseInf, wordStr, wordType, wordGender, wordAdad);
                    wordList.Add(wss);
                }
            }
            else
            {
                // With a subject, each word hit pairs with every subject document whose verseId
                // equals the word's vId, so one word can appear once per matching subject. When no
                // word-level attribute was given, results is empty and the returned list is empty
                // even if subjects matched. Pair order within one word follows Hashtable
                // enumeration.
                foreach (Document result in results)
                {
                    foreach (int k in subjectResult.Keys)
                    {
                        Document subjectDoc = subjectResult[k] as Document;
                        // Compared as strings, so both stored values must be written in the same
                        // form to match.
                        if (subjectDoc.Get("verseId") == result.Get("vId"))
                        {
                            int id = Convert.ToInt32(result.Get("id").ToString());
                            int verseId = Convert.ToInt32(result.Get("vId").ToString());

                            int wId = Convert.ToInt32(subjectDoc.Get("id").ToString());
                            string wName = subjectDoc.Get("name").ToString();

                            string versetext = result.Get("Versetext").ToString();
                            string verseInf = result.Get("VerseInf").ToString();
                            string wordStr = result.Get("name").ToString();
                            string wordType = result.Get("typeOfWord").ToString();
                            string wordGender = result.Get("genderOfWord").ToString();
                            string wordAdad = result.Get("adadOfWord").ToString();
                            // A filtered-out word skips only this subject pair; the same word is
                            // tested again for the next subject, with the same outcome.
                            if (clauseEnability[typeIndex] && !wordParams[typeIndex].Contains(wordType))
                                continue;
                            if (clauseEnability[genderIndex] && !wordParams[genderIndex].Contains(wordGender))
                                continue;
                            if (clauseEnability[adadIndex] && !wordParams[adadIndex].Contains(wordAdad))
                                continue;
                            WordSubjectsSearch wss = new WordSubjectsSearch(id, verseId, wId, wName, versetext, verseInf, wordStr, wordType, wordGender, wordAdad);
                            wordList.Add(wss);
                        }
                    }
                }
            }

            return wordList;
        }

        /// <summary>
        /// Runs the query on the SubjecsIndex folder under appPath and returns every hit keyed by
        /// its integer id. A repeated id keeps the later, lower- or equal-scored document. Reader
        /// and directory are disposed before returning.
        /// </summary>
        private Hashtable SubjectsSearch(BooleanQuery query, string appPath)
        {
            Hashtable subjects = new Hashtable();

            string INDEX_DIR = appPath + @"\SubjecsIndex";
            // Use default FS Lock instead of the SimpleFSLock for getting the DIR
            Lucene.Net.Store.Directory fsDir = FSDirectory.Open(INDEX_DIR);
            DirectoryReader reader = null;
            try
            {
                reader = DirectoryReader.Open(fsDir);
                IndexSearcher subjectSearcher = new IndexSearcher(reader);
                TopDocs subjectHits = subjectSearcher.Search(query, Math.Max(1, subjectSearcher.IndexReader.MaxDoc));

                // this for is only for filling the hashtable
                for (int subjectCounter = 0; subjectCounter < subjectHits.ScoreDocs.Length; subjectCounter++)
                {
                    Document subjectRow = subjectSearcher.Doc(subjectHits.ScoreDocs[subjectCounter].Doc);
                    int subjectId = Convert.ToInt32(subjectRow.Get("id").ToString());
                    subjects[subjectId] = subjectRow;
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                fsDir.Dispose();
            }
            return subjects;
        }

        /// <summary>
        /// Always throws FormatException; the call sites rely on it never returning, so an index of
        /// -1 is never used.
        /// </summary>
        private void throwSearchStringFormatException()
        {
            throw new FormatException("Search string is not in correct format.");
        }

        /// <summary>
        /// Maps an attribute name, case-insensitively, to its slot in the parallel arrays, or to -1
        /// when unknown; the list is rebuilt on each call.
        /// </summary>
        private int getAttrIndex(string attrName)
        {
            StringCollection attrNames = new StringCollection(){"subject", "root", "word", "wordmeaning", "type", "gender", "adad"};
            return attrNames.IndexOf(attrName.ToLower());
        }
    }
}
