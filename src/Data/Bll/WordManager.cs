using System;
using System.Collections.Generic;
using Quran.Data.Dal.SqlServer;
using Quran.Data;
using System.Data.SqlClient;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Summary description for WordManager.
    /// </summary>
    public class WordManager
    {
        /// <summary>
        /// Each manager owns one data-access object, and every call here passes through to it.
        /// </summary>
        WordDal dal;
        public WordManager()
        {
            dal = new WordDal();
        }

        public SqlConnection CreateNewDbConnection()
        {
            return dal.CreateNewDbConnection();
        }

        public NahvList GetWordNahvRoles(int id)
        {
            return dal.GetWordNahvRoles(id);
        }

        public SarfRoleList GetWordSarfRoles(int wordId)
        {
            return dal.GetWordSarfRoles(wordId);
        }
        #region Learning

        /// <summary>
        /// Returns some (count) random sarfs for the user.
        /// If the user has no score for one or more sarfs, then Settings.DefaultSarfScore value will be set as score for those sarfs.
        /// </summary>
        /// <param name="userId">Identifies the target user.</param>
        /// <param name="count">The number of returned sarfs. If there are not enough sarfs, then the count may be smaller than this parameter. </param>
        public SarfList GetRandomSarfList(Guid userId, int from, int upto, int count)
        {
            // The dal may return fewer than count rows. Only missing scores are replaced; stored
            // scores are kept as they are.
            SarfList list = dal.GetRandomSarfList(userId, from, upto, count);
            foreach (Sarf sarf in list)
            {
                if (sarf.Score == null)
                    sarf.Score = Settings.DefaultSarfScore;
            }

            return list;
        }


        /// <summary>
        /// Returns some random (count) sarf correlations.
        /// sarfId: id of the sarf that all the correlations contain.
        /// Sarfs without a score get Settings.DefaultSarfScore as score.
        /// </summary>
        public SarfCorrelationList GetRandomCorrelatives(Guid userId, int sarfId, int count)
        {
            // Both sides of each correlation are filled in, because either sarf may have no score
            // for this user.
            SarfCorrelationList list = dal.GetRandomCorrelatives(userId, sarfId, count);
            foreach (SarfCorrelation corr in list)
            {
                if (corr.Sarf1.Score == null)
                    corr.Sarf1.Score = Settings.DefaultSarfScore;
                if (corr.Sarf2.Score == null)
                    corr.Sarf2.Score = Settings.DefaultSarfScore;
            }
            return list;
        }

        public SarfCorrelationList GetRandomCorrelatives(Guid UserId, Sarf sarf, int count)
        {
            // A null sarf throws NullReferenceException here, before any database call.
            return GetRandomCorrelatives(UserId, sarf.SarfId, count);
        }

        /// <summary>
        /// Returns a list of sarfs in the specified range.
        /// Sarfs without a score get Settings.DefaultSarfScore as score.
        /// </summary>
        public SarfList GetSarfList(Guid UserId, int from, int upto)
        {
            SarfList list = dal.GetSarfList(UserId, from, upto);
            foreach (Sarf sarf in list)
            {
                if (sarf.Score == null)
                    sarf.Score = Settings.DefaultSarfScore;
            }

            return list;
        }

        /// <summary>
        /// Set the score for the sarf.
        /// By setting the score you overwrite the existing one. 
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="SarfId"></param>
        /// <param name="score"></param>
        public void SetScore(Guid UserId, int SarfId, int score)
        {
            // The range is checked before the database is touched, and both bounds are inclusive:
            // 0 and 100 are accepted.
            if (score < 0 || score > 100)
                throw new ArgumentOutOfRangeException("score", "Score must be between 0 and 100.");

            int rows;
            try
            {
                rows = dal.SetScore(UserId, SarfId, score);
            }
            catch (SqlException ex)
            {
                // A foreign key violation is recognised only by the constraint name appearing in
                // the message text. If either constraint is renamed, the error falls through to
                // the rethrow branch.
                if (ex.Message.IndexOf("FK_profile_edu_sarf_scores_users") > -1)
                {
                    throw new InvalidArgumentException("There is no user with the supplied ID.", "Sarf.UserId");
                }
                else if (ex.Message.IndexOf("FK_profile_edu_sarf_scores_word_sarfs") > -1)
                {
                    throw new InvalidArgumentException("There is no sarf with the supplied ID.", "SarfId");
                }
                else
                {
                    throw ex;
                }
            }

            // Zero affected rows counts as a failure even when no SqlException was raised.
            if (rows == 0)
            {
                throw new Exception("Failed to set score for an unknown reason.");
            }
        }



        /// <summary>
        /// Increase the score for the sarf, bounded by Settings.MinSarfScore and Settings.MaxSarfScore.
        /// Settings.DefaultSarfScore is used as the starting score.
        /// Incremental updates prevent losing information when two processes modify the same score concurrently.
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="SarfId"></param>
        /// <param name="increment"></param>
        public void IncreaseScore(Guid UserId, int SarfId, int increment)
        {
            // The bounds and the starting score are read once per call and handed to the dal
            // together with the increment.
            int maxSarfScore = Settings.MaxSarfScore;
            int minSarfScore = Settings.MinSarfScore;
            int defaultScore = Settings.DefaultSarfScore;

            int rows;
            try
            {
                rows = dal.IncreaseScore(UserId, SarfId, increment, defaultScore, maxSarfScore, minSarfScore);
            }
            catch (SqlException ex)
            {
                // This uses the same constraint-name matching as SetScore, so both methods depend
                // on the same constraint names.
                if (ex.Message.IndexOf("FK_profile_edu_sarf_scores_users") > -1)
                {
                    throw new InvalidArgumentException("There is no user with the supplied ID.", "Sarf.UserId");
                }
                else if (ex.Message.IndexOf("FK_profile_edu_sarf_scores_word_sarfs") > -1)
                {
                    throw new InvalidArgumentException("There is no sarf with the supplied ID.", "SarfId");
                }
                else
                {
                    throw ex;
                }
            }

            if (rows == 0)
            {
                throw new Exception("Failed to update Score for an unknown reason.");
            }
        }

        /// <summary>
        /// Increases sarf scores for a single user in a sigle action.
        /// (in terms of increase score behavior is like IncreaseScore method)
        /// </summary>
        /// <param name="UserId">Specifies the user who's sarf scores are going to be changed.</param>
        /// <param name="increments">Contains sarf Ids (keys) along with their corresponding increments (values).</param>
        /// <param name="connection">Database connection to be used.</param>
        /// <param name="trans">Transaction to be used to perform the operation.</param>
        public void IncreaseScore(Guid UserId, System.Collections.Generic.Dictionary<int, int> increments,SqlConnection connection,SqlTransaction trans)
        {
            int maxSarfScore = Settings.MaxSarfScore;
            int minSarfScore = Settings.MinSarfScore;
            int defaultScore = Settings.DefaultSarfScore;

            int rows;
            try
            {
                // The caller owns the connection and the transaction. Nothing here opens, commits
                // or rolls back, so after an exception the transaction is left to the caller.
                rows = dal.IncreaseScore(UserId, increments, defaultScore, maxSarfScore, minSarfScore,connection,trans);
            }
            catch (SqlException ex)
            {
                if (ex.Message.IndexOf("FK_profile_edu_sarf_scores_users") > -1)
                {
                    throw new InvalidArgumentException("There is no user with the supplied ID.", "Sarf.UserId");
                }
                else if (ex.Message.IndexOf("FK_profile_edu_sarf_scores_word_sarfs") > -1)
                {
                    // With several sarf IDs in one call, the message cannot say which one was
                    // rejected.
                    throw new InvalidArgumentException("One or more invalid sarf IDs.", "increments");
                }
                else
                {
                    throw ex;
                }
            }

            // Zero affected rows for the whole batch is reported as a failure.
            if (rows == 0)
            {
                throw new Exception("Failed to update scores for an unknown reason.");
            }
        }

        #endregion


        public System.Collections.Generic.List<string> GetRelatedWordsForStringRoot(string root)
        {
            return dal.GetRelatedWordsForStringRoot(root);
        }
    }
}
