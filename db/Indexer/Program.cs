// Builds the five Lucene indexes that the library's searches read in an application folder, from the database's content:
// appPath + "\Index", "\WordIndex", "\WordMeaning", "\SubjecsIndex" and "\SubjectAutoComplete", joined as the library
// joins them, with the fields that SearchManager.cs and AdvanceSearchManager.cs read and query.
// Usage: Indexer <PostgreSQL connection string> <appPath>...
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Npgsql;

// Each index: its name, the fields that queries analyze (the others are single terms), and one row per document.
const string Word = """
    from words w join verses v on v.verse_id = w.verse_id join word_sarfs s on s.sarf_id = w.sarf_id
        join meanings m on m.meaning_id = w.meaning_id left join words_sarf_roles r on r.word_id = w.word_id
    """;
const string Role = """
    coalesce(r.type_of_word, '') "typeOfWord", coalesce(r.gender_of_word, '') "genderOfWord", coalesce(r.adad_of_word, '') "adadOfWord"
    """;
(string Name, string[] Analyzed, string Sql)[] indexes =
[
    ("Index", ["verseTextPersianChar", "wordPerChar", "typeOfWord", "genderOfWord", "adadOfWord"], $"""
        select w.id::text "wordId", v.verse_id::text "vid", v.text "verseText", v.verse_inf "verseInf", w.text "WordArabic", {Role},
            persian_chars(v.text) "verseTextPersianChar", persian_chars(w.text) "wordPerChar" {Word}
        """),
    ("WordIndex", ["root", "wordPersianChar", "wordMeaning"], $"""
        select w.id::text "id", v.verse_id::text "vId", v.text "Versetext", v.verse_inf "VerseInf", w.text "name", {Role},
            replace(s.root, ' ', '') "root", persian_chars(w.text) "wordPersianChar", m.meaning "wordMeaning" {Word}
        """),
    ("WordMeaning", [], $"""
        select distinct on (w.word_id) w.word_id::text "wordId", w.text "wordAr", persian_chars(w.text) "wordPersian",
            m.meaning "meaning" {Word} order by w.word_id
        """),
    ("SubjecsIndex", ["name"], """
        select s.subject_id::text "id", r.verse_id::text "verseId", s.name "name"
        from subjects s join verse_subject_relations r on r.subject_id = s.subject_id
        """),
    ("SubjectAutoComplete", [], """select s.subject_id::text "id", s.name "name" from subjects s"""),
];

using var db = new NpgsqlConnection(args[0]);
db.Open();
foreach (string appPath in args.Skip(1))
{
    foreach (var (name, analyzed, sql) in indexes)
    {
        using var directory = FSDirectory.Open(appPath + "\\" + name);
        var config = new IndexWriterConfig(LuceneVersion.LUCENE_48, new StandardAnalyzer(LuceneVersion.LUCENE_48))
        {
            OpenMode = OpenMode.CREATE
        };
        using var writer = new IndexWriter(directory, config);
        using var reader = new NpgsqlCommand(sql, db).ExecuteReader();
        while (reader.Read())
        {
            var document = new Document();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string field = reader.GetName(i), value = reader.GetString(i);
                document.Add(analyzed.Contains(field)
                    ? new TextField(field, value, Field.Store.YES)
                    : new StringField(field, value, Field.Store.YES));
            }
            writer.AddDocument(document);
        }
        writer.Commit();
    }
    Console.WriteLine($"search indexes written under {appPath}");
}
