/*
 * Abstract base for test questions, holding the question text, the choices and the related sarf
 * ids. The XmlInclude attributes let XmlSerializer handle FourChoiceQuestion and
 * SingleChoiceQuestion through this base type. Choices and RelativeSarfs carry XmlIgnore, so
 * QuestionText is the only member of this class written to XML.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Quran.Data
{
    [Serializable()]
    [XmlInclude(typeof(FourChoiceQuestion))]
    [XmlInclude(typeof(SingleChoiceQuestion))]
    public abstract class Question
    {
        private string question;
        private ChoiceList choices;
        private List<int> relativeSarfs;

        public Question() { }
        public Question(string question, ChoiceList choices)
        {
            this.question = question;
            this.choices = choices;
        }

        public string QuestionText
        {
            get { return question; }
            set { question = value; }
        }

        [XmlIgnore()]
        public virtual ChoiceList Choices
		{
            get { return choices;}
            set { choices = value; }
        }

        [XmlIgnore()]
        public virtual List<int> RelativeSarfs
        {
            get { return relativeSarfs; }
            set { relativeSarfs = value; }
        }
    }
    
}
