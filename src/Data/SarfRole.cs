using System.Collections.Generic;

namespace Quran.Data
{
    /// <summary>
    /// Represents the sarf role (morphological analysis) of a Quranic word.
    /// </summary>
    public class SarfRole
    {
        private string sarfWord = "";
        private string type = "";
        private string adad = "";
        private string gender = "";
        private string maloomMajhoolVerb = "";
        private string motMokhGhVerb = "";
        private string typeOfNoun = "";
        private string baab = "";
        private string mabnaa = "";
        private bool? nakareOrMoarrefeh;
        private bool? moshtaghOrJamed;

        public SarfRole()
        {
        }

        public SarfRole(string sarfWord, string type, string adad, string gender, string maloomMajhoolVerb, string motMokhGhVerb,
            string typeOfNoun, string baab, bool? nakareOrMoarrefeh, bool? moshtaghOrJamed)
        {
            this.sarfWord = sarfWord;
            this.type = type;
            this.adad = adad;
            this.gender = gender;
            this.maloomMajhoolVerb = maloomMajhoolVerb;
            this.motMokhGhVerb = motMokhGhVerb;
            this.typeOfNoun = typeOfNoun;
            this.baab = baab;
            this.nakareOrMoarrefeh = nakareOrMoarrefeh;
            this.moshtaghOrJamed = moshtaghOrJamed;
        }

        public string SarfWord
        {
            get { return sarfWord; }
            set { sarfWord = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Adad
        {
            get { return adad; }
            set { adad = value; }
        }

        public string Gender
        {
            get { return gender; }
            set { gender = value; }
        }

        public string MaloomMajhoolVerb
        {
            get { return maloomMajhoolVerb; }
            set { maloomMajhoolVerb = value; }
        }

        public string MotMokhGhVerb
        {
            get { return motMokhGhVerb; }
            set { motMokhGhVerb = value; }
        }

        public string TypeOfNoun
        {
            get { return typeOfNoun; }
            set { typeOfNoun = value; }
        }

        public string Baab
        {
            get { return baab; }
            set { baab = value; }
        }

        public string Mabnaa
        {
            get { return mabnaa; }
            set { mabnaa = value; }
        }

        public bool? NakareOrMoarrefeh
        {
            get { return nakareOrMoarrefeh; }
            set { nakareOrMoarrefeh = value; }
        }

        public bool? MoshtaghOrJamed
        {
            get { return moshtaghOrJamed; }
            set { moshtaghOrJamed = value; }
        }
    }

    public class SarfRoleList : List<SarfRole>
    {
        public SarfRoleList()
            : base()
        {
        }

        public SarfRoleList(int capacity)
            : base(capacity)
        {
        }
    }
}
