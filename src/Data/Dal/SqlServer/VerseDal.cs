/*
 * Loads Quran chapters, verses, words and related material from SQL Server stored procedures into
 * the data-layer list types. The related material covers poems, hadis, subjects, stories, shaan
 * and translations. Each instance holds one connection, and most methods open it, build objects
 * from rows by column position and close it in a finally block. Several methods rebuild a
 * hierarchy from flat, ordered rows. GetPageWithWords sorts rows into chapters, verses and words
 * by comparing each row with the last item added. The GetAllChaptersFor methods start a new
 * chapter whenever the chapter id changes from the previous row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web;
using System.Xml.Serialization;
using Quran.Data;

namespace Quran.Data.Dal.SqlServer
{
	public class VerseDal
	{
		/// <summary>
		/// Shared by every method, so calls on one instance must not overlap; GetChapterVerses and
		/// ChapterVerseList also run two commands in sequence on it while it stays open.
		/// </summary>
		SqlConnection connection;

		/// <summary>
		/// This is default constructor
		/// </summary>
		public VerseDal()
		{
			connection = SqlConnectionFactory.GetNewConnection();
		}

		public Verse GetVerseInfForPageFlip(int verseId)
		{
			return null;
		}

		/// <summary>
		/// Get Verse With Words given page number
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="page"></param>
		/// <returns></returns>
		public ChapterList GetPageWithWords(Guid userId, int page)
		{
			// Each row carries one word plus its verse and chapter columns, and the helpers
			// compare only against the last chapter and verse added. The rows must therefore
			// arrive grouped by chapter and then by verse. For example, rows for verses 5, 5, 6 of
			// chapter 2 give one chapter holding two verses, the first with two words.
			SqlCommand commad = new SqlCommand("verses_getWithWords", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@page", SqlDbType.Int).Value = new SqlInt32(page);
			commad.Parameters.Add("@user_id", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);	
		
			ChapterList result = new ChapterList();
			try
			{
				connection.Open();
				using (SqlDataReader reader = commad.ExecuteReader())
				{
					while (reader.Read())
					{
						int chapterId =(int)reader[ 2];
						int verseId = (int)reader[0];
						Chapter appropriatechapter = GetAppropriateChapter(result, chapterId, reader);
						Verse appropriateverse=GetAppropriateVerse(appropriatechapter, verseId, reader);
						
						// Columns 11 to 17 are cast directly and must be non-null; column 18 goes
						// through TypeConverter.GetNullableInt, so it may hold DBNull.
						Sarf sarf=new Sarf((int)reader[11],(string)reader[12], (int)reader[13], (bool)reader[14], (string)reader[15],(string)reader[16],(int)reader[17],TypeConverter.GetNullableInt(reader[18]));
						Word word;
								
						// The word's boolean argument records whether column 22 has a value:
						// DBNull gives false, anything else gives true. Both branches otherwise
						// pass the same columns.
						if(reader.IsDBNull(22))
						{
							word=new Word ((int)reader[10], (string)reader[19], (string)reader[9],sarf,false,(int)reader[27]);
							appropriateverse.Words.Add(word);
						}
						else
						{
							word=new Word((int)reader[10], (string)reader[19], (string)reader[9],sarf,true,(int)reader[27]);
							appropriateverse.Words.Add(word);
						}
						

					}
				}
			}
			finally
			{
				connection.Close();
			}

			return result;
		}

		/// <summary>
		/// Reuses the last chapter in the list when its id matches, otherwise builds and appends a
		/// new one. Column 21 becomes chapter type 0 when it is 0 and 1 for any other value. The
		/// last argument is the string False when column 26 is DBNull and True otherwise.
		/// </summary>
		private Chapter GetAppropriateChapter(ChapterList cl, int chapterId, SqlDataReader reader)
		{
			if (cl.Count>0 && cl[cl.Count-1].ChapterId == chapterId)
				return cl[cl.Count-1];
			else
			{
				Chapter c = null;
				if(reader.IsDBNull(26))
				{
					c = new Chapter(chapterId, (string)reader[20],(ChapterType)((int)reader[21]==0?0:1),new VerseList(),(int)reader[25],bool.FalseString);
					cl.Add(c);
				}
				else
				{
					c = new Chapter(chapterId, (string)reader[20],(ChapterType)((int)reader[21]==0?0:1),new VerseList(),(int)reader[25],bool.TrueString);
					cl.Add(c);
				}
				return c;
			}
		}

		/// <summary>
		/// Returns the verse that the current row's word belongs to, appending a new verse to the
		/// chapter only when the verse id differs from the last one added.
		/// </summary>
		private Verse GetAppropriateVerse(Chapter c, int verseId, SqlDataReader reader)
		{
			//Take Verse Seq from tanzil VerseInf
			string tanzilInf=(string)reader[1];
			// The second part after splitting on '-' is parsed, so "6-7" gives 7. This runs for
			// every row, even when the verse already exists, and a value with no '-' or a
			// non-numeric second part throws.
			string[] VerseSeqStr = tanzilInf.Split(new char[]{'-'});
			int tanzilVerseSeq = Convert.ToInt32(VerseSeqStr[1]);

			VerseList vl = c.Verses;
			// Column 23 picks the seventh constructor argument: DBNull gives 0, 2 gives 2 and 1
			// gives 1. Any other value builds no verse and the method returns null without adding
			// anything.
			Verse v = null;
			if (vl.Count > 0 && vl[vl.Count-1].VerseId==verseId)
			{
				return vl[vl.Count-1];
			}
			

			else
				if (reader.IsDBNull(23))
				{
					v = new Verse(
						(int)reader[0],
						(int)reader[2],
						(int)reader[3],
						(int)reader[5],
						(string)reader[4],
						new WordList(),
						0,
						tanzilVerseSeq,
						(string)reader[24]
						);

					vl.Add(v);
					return v;

			}

			else if ((int)reader[23]==2)
			{
				v = new Verse(
					(int)reader[0],
					(int)reader[2],
					(int)reader[3],
					(int)reader[5],
					(string)reader[4],
					new WordList(),
					2,
					tanzilVerseSeq,
					(string)reader[24]
					);
				vl.Add(v);
			return v;

			}
			else if ((int)reader[23]==1)
			{
				v = new Verse(
					(int)reader[0],
					(int)reader[2],
					(int)reader[3],
					(int)reader[5],
					(string)reader[4],
					new WordList(),
					1,
					tanzilVerseSeq,
					(string)reader[24]
					);
				vl.Add(v);
				return v;
			}
			return v;

		}

		/// <summary>
		/// Get poems given verse id
		/// </summary>
		/// <param name="versId"></param>
		/// <returns></returns>
		public PoemList GetPoemsForVerses(int versId)
		{
			// One Poem per row, built from columns 1, 2 and 0; a verse with no poems yields an
			// empty list, not null.
			SqlCommand commad = new SqlCommand("verse_poem_relations_getForVerse", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(versId);
			PoemList poemlist = new PoemList();
			try
			{
				connection.Open();
				using (SqlDataReader reader = commad.ExecuteReader())
				{
					while (reader.Read())
					{
						Poem poem = new Poem(
							(int)reader[1],
							(string)reader[2],(int)reader[0]
							);
						poemlist.Add(poem);
					}
				}
			}
			 finally 
			{
				connection.Close();
			}
			return poemlist;
		}

		/// <summary>
		/// Get hadis given verse id
		/// </summary>
		/// <param name="versId"></param>
		/// <returns></returns>
		public HadisList GetHadisForVerses(int versId)
		{
			// Same shape as GetPoemsForVerses: one Hadis per row and an empty list when nothing
			// matches.
			SqlCommand commad = new SqlCommand("verse_hadis_relations_getForVerse", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(versId);

			HadisList hadisList = new HadisList();
			try
			{
				
				connection.Open();
				using(SqlDataReader reader = commad.ExecuteReader())
				{
					while(reader.Read())
					{
						Hadis h = new Hadis(
							(int)reader[1],
							(string)reader[2],(int)reader[0]
							);
						hadisList.Add(h);
					}
				}
			}
			finally 
			{
				connection.Close();
			}
			return hadisList;

		}

		/// <summary>
		/// Get subjects given verse id
		/// </summary>
		/// <param name="versId"></param>
		/// <returns></returns>
		public SubjectList GetSubjectForVerses(int versId)
		{

			SqlCommand commad = new SqlCommand("verse_subject_relations_getForVerse", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(versId);

			SubjectList subjectList = new SubjectList();
			try
			{
				
				connection.Open();
				using(SqlDataReader reader = commad.ExecuteReader())
				{
					while(reader.Read())
					{
						// Column 2 may be DBNull and goes through TypeConverter.GetNullableString;
						// the other columns are cast directly.
						Subject subject = new Subject(
							(int)reader[0], (int)reader[4],
							(string)reader[1], 
							TypeConverter.GetNullableString(reader[2]), 
							(int)reader[3]
							);
						subjectList.Add(subject);
					}
				}
			}
			finally 
			{
				connection.Close();
			}
			return subjectList;

		}

        /// <summary>
        /// Runs with no parameters and builds each Subject with the same column mapping as
        /// GetSubjectForVerses.
        /// </summary>
        public SubjectList GetAllSubject()
        {
            SqlCommand commad = new SqlCommand("subjects_getAllSubject", connection);
            commad.CommandType = CommandType.StoredProcedure;

            SubjectList subjectList = new SubjectList();
            try
            {

                connection.Open();
                using (SqlDataReader reader = commad.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Subject subject = new Subject(
                            (int)reader[0], (int)reader[4],
                            (string)reader[1],
                            TypeConverter.GetNullableString(reader[2]),
                            (int)reader[3]
                            );
                        subjectList.Add(subject);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return subjectList;
        }



		/// <summary>
		/// Get the parent subject for a verse
		/// </summary>
		/// <param name="versId"></param>
		/// <param name="parentId"></param>
		/// <returns></returns>
		public Subject GetParentSubjectForVerses(int versId, int parentId)
		{
			// Only parentId is sent to the procedure; versId is not queried and is only stored in
			// the returned Subject. Just the first row is read, and null is returned when there is
			// none.
			SqlCommand commad = new SqlCommand("verse_subject_relations_getParentSubjectForVerse", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@parent_id", SqlDbType.Int).Value = new SqlInt32(parentId);

			try
			{
				
				connection.Open();
				using(SqlDataReader reader = commad.ExecuteReader())
				{
					if(reader.Read())
					{
						Subject subject = new Subject(
							(int)reader[0],
							versId,
							(string)reader[1], 
							TypeConverter.GetNullableString(reader[2]),
							(int)reader[3]
							);
						return subject;
					}
					return null;
				}
			}
			finally 
			{
				connection.Close();
			}

		}

		/// <summary>
		/// This method gets translations for a verse id given a translator id .
		/// The query calls the vers_translations_getVerseTranslatiosForTranslator which 
		/// in turn takes in verse id and translator id and returns the find translation for that verse,
		/// given the verse id and translator id.
		/// </summary>
		/// <param name="verseId">The verse id whose particular translations needs to be found</param>
		/// <param name="translatorId">The translator id whose translation is required </param>
		/// <returns>The corresponding VerseTranslations object</returns>
		public VerseTranlations GetForTranslator(int verseId,int translatorId)
		{			
			SqlCommand commad = new SqlCommand("verse_translations_getVerseTranslatiosForTranslator", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(verseId);
			commad.Parameters.Add("@translator_id",SqlDbType.Int).Value = new SqlInt32(translatorId);
			
			// Each row overwrites the previous translator and translation, so the last row
			// returned is kept; with no rows the method returns null.
			VerseTranlations vTranslations = null;
			try 
			{
				connection.Open();
				using(SqlDataReader reader = commad.ExecuteReader())
				{  
					VerseTranslators translator=null;
					while(reader.Read())
					{
						translator = new VerseTranslators(
							(int)reader[1],
							(string)reader[2]
							);

						vTranslations = new VerseTranlations(
							(int)reader[0],
							(int)reader[3],
							(string)reader[4],
							translator
							);
					}
				}
			}
			finally 
			{
				connection.Close();
			}
			return vTranslations;     
		}


		/// <summary>
		/// This method gets all available translations for a verse id. Its very similar to the GetForTranslator function above.
		/// The sproc called here is verse_translations_getAllVerseTranslatios and retunrs all the available translations and translators,
		/// 'order by translators name' given a verse id.
		/// </summary>
		/// <param name="verseId">The verse id whose particular translations needs to be found</param>
		/// <returns>A list of all corresponding VerseTranslations objects along with their translator</returns>
		public VerseTranslationList GetAllTranslations(int verseId)
		{			
			// Unlike GetForTranslator, every row is kept, in the procedure's row order. The column
			// positions also differ: translator id at 2, translator name at 4 and text at 3.
			SqlCommand commad = new SqlCommand("verse_translations_getAllVerseTranslatios", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(verseId);
			
			VerseTranslationList vTranslations = new VerseTranslationList();
			try 
			{
				connection.Open();
				using(SqlDataReader reader = commad.ExecuteReader())
				{
					VerseTranslators translator=null;
					VerseTranlations vTranslationInstance=null;
					while(reader.Read())
					{
						translator = new VerseTranslators(
							(int)reader[2],
							(string)reader[4]
							);

						vTranslationInstance = new VerseTranlations(
							(int)reader[0],
							(int)reader[1],
							(string)reader[3],
							translator
							);
						vTranslations.Add(vTranslationInstance);
					}
				}
			}
			finally 
			{
				connection.Close();
			}
			return vTranslations;     
		}

       /// <summary>
       /// Runs verses_get once per id, opening and closing the connection each time, so n ids cost
       /// n round trips. The verse id comes from the input list, not from the row. An id with no
       /// row adds nothing and an id with several rows adds several verses, so the result need not
       /// line up with verseIds by index.
       /// </summary>
       public VerseList GetVerseListByIdList(List<int> verseIds)
		{
			VerseList vList = new VerseList();
            for (int i = 0; i < verseIds.Count; i++)
            {

                SqlCommand commad = new SqlCommand("verses_get", connection);
                commad.CommandType = CommandType.StoredProcedure;
                commad.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(verseIds[i]);

                try
                {
                   
                    connection.Open();
                    using (SqlDataReader reader = commad.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Verse v = new Verse(
                                verseIds[i],
                                (int)reader[2],
                                (int)reader[3],
                                (int)reader[5],
                                (string)reader[4],"",
                                (string)reader[1]
                                );
                            vList.Add(v);
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
                    
                
            }
            return vList;
		}
		/// <summary>
		/// Get all chapters of Koran
		/// </summary>
		/// <returns></returns>		
		public ChapterList GetAllChapters()
		{
			SqlCommand commad = new SqlCommand("chapters_getAll", connection);
			commad.CommandType = CommandType.StoredProcedure;
			ChapterList cl = new ChapterList();
			try
			{
	
				connection.Open();
				using(SqlDataReader reader = commad.ExecuteReader())
				{
					Chapter c;
					while(reader.Read())
					{
						// Column 2 is cast straight to ChapterType, so the stored number is used
						// as is rather than folded to 0 or 1 as in GetAppropriateChapter.
						c = new Chapter(
							(int)reader[0],
							(string)reader[1],
							(ChapterType)(int)reader[2],
							(int)reader[3]
							);
						cl.Add(c);
					}
				}
			}
			finally 
			{
				connection.Close();
			}
			return cl;
		}

		/// <summary>
		/// This method will populate a chapter with all verse  
		/// </summary>

		public Chapter GetChapterVerses(int chapterId)
		{
			SqlCommand commad = new SqlCommand("chapter_getName", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@chapter_id", SqlDbType.Int).Value = new SqlInt32(chapterId);

			Chapter c;
			
			VerseList vl;


			// The connection is opened once here and ChapterVerseList runs on it first. Its reader
			// is disposed before chapter_getName executes, which a connection allowing one open
			// reader at a time requires.
			try
			{				
				connection.Open();
				vl= ChapterVerseList(chapterId);
				using(SqlDataReader reader2=commad.ExecuteReader())
				{
					// The result of Read is not checked; if the chapter id has no row, reading
					// reader2[0] throws InvalidOperationException.
					reader2.Read();	  
					c= new Chapter(
						chapterId,
						(string)reader2[ 0],vl,
						(int)reader2 [1]
						);
				}
			}
			finally
			{
				connection.Close();
			}

			return c;
		}

		

		/// <summary>
		/// This method will return all the verses of a chapter given a chapter id  
		/// </summary>
		private VerseList ChapterVerseList(int chapterId)
		{
			// Expects the connection to be open already and leaves it open; GetChapterVerses opens
			// it before the call and closes it afterwards.
			SqlCommand commad = new SqlCommand("chapters_verses_GetChapterVerses", connection);
			commad.CommandType = CommandType.StoredProcedure;
			commad.Parameters.Add("@chapter_id", SqlDbType.Int).Value = new SqlInt32(chapterId);
			VerseList vl = new VerseList();

			using(SqlDataReader reader = commad.ExecuteReader())
			{
				while(reader.Read())
				{
					Verse v = new Verse((int)reader[0],(string)reader[1]);
					vl.Add(v);
				}
			}
			return vl;
		}


		/// <summary>
		/// Gets verse id given verse inf. If verse inf is like '6-6' verseid will be 6
		/// </summary>
		/// <param name="inf">verse inf like '6-6'</param>
		/// <returns>If the verse inf is like '6-6' verseid will be 6</returns>
		internal int GetVerseIdFromVerseInf(string inf)
		{
			// ExecuteScalar gives the first column of the first row; with no row it returns null
			// and the int cast throws, so the caller gets an exception instead of a default id.
			SqlCommand cmd = new SqlCommand("verse_getVerseId", connection);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@verse_inf", inf);

			try
			{
				connection.Open();
				return (int)cmd.ExecuteScalar();

			}
				
			finally
			{
				connection.Close();

			}
			

		}


		/// <summary>
		/// Get chapters of koran only for poem table
		/// </summary>
		/// <returns></returns>
		public ChapterList GetAllChaptersForPoems()
		{
			SqlCommand commad = new SqlCommand("chapters_getAllForPoems", connection);
			commad.CommandType = CommandType.StoredProcedure;
			// cps holds the chapter id of the previous row and starts at 0, so the first row
			// starts a chapter unless its chapter id is 0. Rows must be ordered by chapter: ids 2,
			// 2, 3 give two chapters with two and one verse, while 2, 3, 2 give three chapters.
			int ch, cps=0;
			ChapterList cl = new ChapterList();
			Chapter c = new Chapter();
			c.Verses = new VerseList();
			Verse v = null;

			try
			{
				connection.Open();
				using (SqlDataReader reader = commad.ExecuteReader())
				{
					while (reader.Read())
					{
						ch = (int)reader[1];
						if (!(cps == ch))
						{
							c = new Chapter((int)reader[1], (string)reader[5],new VerseList());
							v = new Verse((int)reader[0], (string)reader[2],(string)reader[6]);

							c.Verses.Add(v);
							cl.Add(c);
						}
						else
						{
							v = new Verse((int)reader[0], (string)reader[2],(string)reader[6]);
							c.Verses.Add(v);
						}
						cps = ch;
					}
				}
			}
			finally
			{
				connection.Close();
			}
			return cl;
		}		
		
		
		/// <summary>
		/// Get chapters of koran only for Shaan table	
		/// </summary>
		/// <returns></returns>
		public ChapterList GetAllChaptersForShaan()
		{
			SqlCommand commad = new SqlCommand("chapters_shaanGetAllForShaan", connection);			
			commad.CommandType = CommandType.StoredProcedure;
			// Same grouping as GetAllChaptersForPoems, but here column 0 is the chapter id and
			// column 1 the verse id.
			int ch,cps=0;
			ChapterList cl = new ChapterList();
			Chapter c = new Chapter();
			c.Verses = new VerseList();
			Verse v=null;
			
			try
			{
				connection.Open();
				using (SqlDataReader reader = commad.ExecuteReader())
				{
					while (reader.Read())
					{
						ch = (int)reader[0];// 0 is the index of chapterId, which comes from shan table check the sproc.	
						if (!(cps == ch))
						{
							c = new Chapter((int)reader[0], 
											(string)reader[5],
											new VerseList());
							v = new Verse( 
										(int)reader[1], 
										(string)reader[2],
										(string)reader[6]
										);

							c.Verses.Add(v);
							cl.Add(c);
						}
						else
						{
							v = new Verse((int)reader[1], 
											(string)reader[2],
											(string)reader[6]
										   );
							c.Verses.Add(v);
						}
						cps = ch;
					}
				}
			}
			finally
			{
				connection.Close();
			}
			return cl;
		}			
		
		/// <summary>
		/// Get chapters of koran only for hadis table
		/// </summary>
		/// <returns></returns>
		public ChapterList GetAllChaptersForHadis()
		{
			SqlCommand commad = new SqlCommand("chapters_getAllForHadis", connection);
			commad.CommandType = CommandType.StoredProcedure;
			// Same grouping and column layout as GetAllChaptersForShaan.
			int ch, cps = 0;
			ChapterList cl = new ChapterList();
			Chapter c = new Chapter();
			c.Verses = new VerseList();
			Verse v = null;

			try
			{
				connection.Open();
				using (SqlDataReader reader = commad.ExecuteReader())
				{
					while (reader.Read())
					{
						ch = (int)reader[0];	//1st in select statement
						if (!(cps == ch))
						{
							c = new Chapter((int)reader[0], (string)reader[5],new VerseList());
							v = new Verse((int)reader[1], (string)reader[2],(string)reader[6]);

							c.Verses.Add(v);
							cl.Add(c);
						}
						else
						{
							v = new Verse((int)reader[1], (string)reader[2],(string)reader[6]);
							c.Verses.Add(v);
						}
						cps = ch;
					}
				}
			}
			finally
			{
				connection.Close();
			}
			return cl;
		}

        public StoryList GetStoryForVerses(int verseId)
        {

            SqlCommand commad = new SqlCommand("verse_story_relations_getForVerse", connection);
            commad.CommandType = CommandType.StoredProcedure;
            commad.Parameters.Add("verse_id", SqlDbType.Int).Value = new SqlInt32(verseId);

            // One Story per row; a verse with no stories yields an empty list.
            StoryList storyList = new StoryList();
            try
            {

                connection.Open();
                using (SqlDataReader reader = commad.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Story story = new Story(
                            (int)reader[1],
                            (int)reader[0],//verseId
                            (string)reader[2]
                            );
                        storyList.Add(story); 
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return storyList;

        }

        public ChapterList GetAllChaptersForStories()
        {
            SqlCommand commad = new SqlCommand("chapters_verse_story_relationsGetAllForStories", connection);
            commad.CommandType = CommandType.StoredProcedure;
            // Same grouping and column layout as GetAllChaptersForPoems: chapter id in column 1,
            // verse id in column 0.
            int ch, cps = 0;
            ChapterList cl = new ChapterList();
            Chapter c = new Chapter();
            c.Verses = new VerseList();
            Verse v = null;

            try
            {
                connection.Open();
                using (SqlDataReader reader = commad.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ch = (int)reader[1];
                        if (!(cps == ch))
                        {
                            c = new Chapter((int)reader[1], (string)reader[5],new VerseList());
                            v = new Verse((int)reader[0], (string)reader[2],(string)reader[6]);

                            c.Verses.Add(v);
                            cl.Add(c);
                        }
                        else
                        {
                            v = new Verse((int)reader[0], (string)reader[2],(string)reader[6]);
                            c.Verses.Add(v);
                        }
                        cps = ch;
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return cl;
        }


        public Shaan GetVerseShaan(int verseId)
        {
            SqlCommand commad = new SqlCommand("verses_shaan_getVerseShaan", connection);
            commad.CommandType = CommandType.StoredProcedure;
            commad.Parameters.Add("verse_id", SqlDbType.Int).Value = new SqlInt32(verseId);

            // Keeps only the last row read; null when the verse has no shaan row.
            Shaan shaan=null;
            try
            {

                connection.Open();
                using (SqlDataReader reader = commad.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        shaan = new Shaan(
                            (int)reader[1],
                            (int)reader[0],//verseId
                            (string)reader[2]
                            );
                        
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return shaan;

        }

        public Verse GetVerse(int verseId)
        {
            SqlCommand commad = new SqlCommand("verses_getVerse", connection);
            commad.CommandType = CommandType.StoredProcedure;
            commad.Parameters.Add("verse_id", SqlDbType.Int).Value = new SqlInt32(verseId);

            // As in GetVerseShaan, the last row wins and no row gives null.
            Verse verse = null;
            try
            {

                connection.Open();
                using (SqlDataReader reader = commad.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        verse = new Verse((int)reader[0],(string)reader[1],(string) reader[4]);

                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return verse;

        }

        /// <summary>
        /// This function will get all verses for a string of subject id's separated by comma
        /// </summary>
        /// <param name="subjectIdList"></param>
        /// <returns></returns>
        public VerseList GetAllVersesForSubject(string subjectIdList)
        {
            VerseList verseList = new VerseList();
            // The id list is sent unchanged as one varchar parameter, so splitting it is left to
            // the procedure; each row yields a verse built from three string columns.
            SqlCommand commad = new SqlCommand("subjects_veres_subjects_relations_getAllVersesForSubjectGetSubjectArr", connection);
            commad.CommandType = CommandType.StoredProcedure;
            commad.Parameters.Add("@list", SqlDbType.VarChar).Value = new SqlString(subjectIdList);    
            
            try
            {
                connection.Open();
                using (SqlDataReader reader = commad.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Verse verse = new Verse(
                            (string)reader[0],
                            (string)reader[1],
                            (string)reader[2]
                            );
                        verseList.Add(verse);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return verseList;
        }		
}
}
