using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    /// <summary>
    /// Reads the audio and video files of verses, chapters, jozas and tartils.
    /// Every file procedure returns: file id, verse/chapter/joza id, ghari id, ghari name, file type.
    /// </summary>
    public class VerseFileDal
    {
        private SqlConnection connection;

        public VerseFileDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        public VerseFile Get(int verseId, int ghariId, FileType type)
        {
            VerseFileList files = ReadFiles(FileCommand("verse_files_get", "@verse_id", verseId, ghariId, type),
                r => new VerseFile((Guid)r[0], (int)r[1], ReadGhari(r), (FileType)(int)r[4]), new VerseFileList());
            return DalHelper.Last(files);
        }

        public VerseFileList Get(int verseId, FileType type)
        {
            return ReadFiles(FileCommand("verse_files_getForVerse", "@verse_id", verseId, null, type),
                r => new VerseFile((Guid)r[0], (int)r[1], ReadGhari(r), (FileType)(int)r[4]), new VerseFileList());
        }

        public ChapterFiles GetChapterFileForGhari(int chapterId, int ghariId, FileType type)
        {
            ChapterFileList files = ReadChapterFiles(FileCommand("chapter_files_get", "@chapter_id", chapterId, ghariId, type));
            return DalHelper.Last(files);
        }

        public ChapterFileList GetAllChapterFilesForChapter(int chapterId, FileType type)
        {
            return ReadChapterFiles(FileCommand("chapter_files_getForChapter", "@chapter_id", chapterId, null, type));
        }

        public JozaFiles GetJozaFileForGhari(int jozaId, int ghariId, FileType type)
        {
            JozaFileList files = ReadJozaFiles(FileCommand("joza_files_get", "@joza_id", jozaId, ghariId, type));
            return DalHelper.Last(files);
        }

        public JozaFileList GetJozaFileForAllJoza(int jozaId, FileType type)
        {
            return ReadJozaFiles(FileCommand("joza_files_getForJoza", "@joza_id", jozaId, null, type));
        }

        /// <summary>
        /// Gharis that have chapter files.
        /// </summary>
        public List<Ghari> GetAllForChapterGharies()
        {
            return ReadGharis("gharis_getAllForChapters", new List<Ghari>());
        }

        public ChapterFileList GetAllChaptersForGhari(int ghariId)
        {
            return ReadChapterFiles(DalHelper.StoredProcedure("chapter_files_getForGhari", connection, "@ghari_id", ghariId));
        }

        /// <summary>
        /// Gharis that have tartil files.
        /// </summary>
        public GhariList GetAllGhaiesForTartiles()
        {
            return ReadGharis("gharis_getAllForTartils", new GhariList());
        }

        public TartilFileList GetTartilsForGhari(int ghariId)
        {
            return ReadFiles(DalHelper.StoredProcedure("tartil_files_getForGhari", connection, "@ghari_id", ghariId),
                r => new TartilFile((int)r[1], (Guid)r[0], ReadGhari(r), (FileType)(int)r[4]), new TartilFileList());
        }

        private SqlCommand FileCommand(string procedure, string idParam, int id, int? ghariId, FileType type)
        {
            SqlCommand cmd = DalHelper.StoredProcedure(procedure, connection, idParam, id);
            if (ghariId.HasValue)
                cmd.Parameters.Add("@ghari_id", SqlDbType.Int).Value = new SqlInt32((int)ghariId);
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = new SqlInt32((int)type);
            return cmd;
        }

        private ChapterFileList ReadChapterFiles(SqlCommand cmd)
        {
            return ReadFiles(cmd, r => new ChapterFiles((int)r[1], (Guid)r[0], ReadGhari(r), (FileType)(int)r[4]), new ChapterFileList());
        }

        private JozaFileList ReadJozaFiles(SqlCommand cmd)
        {
            return ReadFiles(cmd, r => new JozaFiles((int)r[1], (Guid)r[0], ReadGhari(r), (FileType)(int)r[4]), new JozaFileList());
        }

        private TList ReadFiles<T, TList>(SqlCommand cmd, Func<SqlDataReader, T> read, TList files) where TList : List<T>
        {
            DalHelper.Read(cmd, reader => files.Add(read(reader)));
            return files;
        }

        private TList ReadGharis<TList>(string procedure, TList gharis) where TList : List<Ghari>
        {
            DalHelper.Read(DalHelper.StoredProcedure(procedure, connection), reader => gharis.Add(new Ghari((int)reader[0], (string)reader[1])));
            return gharis;
        }

        private static Ghari ReadGhari(SqlDataReader reader)
        {
            return new Ghari((int)reader[2], (string)reader[3]);
        }
    }
}
