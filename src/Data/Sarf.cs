using System.Collections.Generic;

namespace Quran.Data
{
    /// <summary>
    /// Represents a sarf: the stem that Quranic words share, with its meaning and the user's score for it.
    /// </summary>
    public class Sarf
    {
        private int sarfId;
        private string sarfWord;
        private int frequency;
        private bool isVerb;
        private string sarfMeaning;
        private string root;
        private int rank;
        private int? score;

        public Sarf()
        {
        }

        public Sarf(int sarfId, string sarfWord, int frequency, bool isVerb, string sarfMeaning, string root, int rank, int? score)
        {
            this.sarfId = sarfId;
            this.sarfWord = sarfWord;
            this.frequency = frequency;
            this.isVerb = isVerb;
            this.sarfMeaning = sarfMeaning;
            this.root = root;
            this.rank = rank;
            this.score = score;
        }

        public int SarfId
        {
            get { return sarfId; }
            set { sarfId = value; }
        }

        /// <summary>
        /// Arabic text of the sarf.
        /// </summary>
        public string SarfWord
        {
            get { return sarfWord; }
            set { sarfWord = value; }
        }

        /// <summary>
        /// Number of times the sarf occurs in the Quran.
        /// </summary>
        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public bool IsVerb
        {
            get { return isVerb; }
            set { isVerb = value; }
        }

        /// <summary>
        /// Meaning of the sarf in Persian.
        /// </summary>
        public string SarfMeaning
        {
            get { return sarfMeaning; }
            set { sarfMeaning = value; }
        }

        public string Root
        {
            get { return root; }
            set { root = value; }
        }

        /// <summary>
        /// Rank of the sarf among all sarfs by frequency; levels are ranges of ten ranks.
        /// </summary>
        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }

        /// <summary>
        /// Score of the user for this sarf; null when the user has none yet.
        /// </summary>
        public int? Score
        {
            get { return score; }
            set { score = value; }
        }
    }

    public class SarfList : List<Sarf>
    {
        public SarfList()
            : base()
        {
        }

        public SarfList(int capacity)
            : base(capacity)
        {
        }
    }
}
