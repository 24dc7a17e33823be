using System;
using System.Collections.Generic;

namespace Quran.Data
{
    /// <summary>
    /// A tajvid lesson given as a voice file.
    /// </summary>
    public class TajvidVoiceTraining
    {
        private int id;
        private Guid fileId;
        private string title;

        public TajvidVoiceTraining()
        {
        }

        public TajvidVoiceTraining(int id, Guid fileId, string title)
        {
            this.id = id;
            this.fileId = fileId;
            this.title = title;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public Guid FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
    }

    public class TajvidVoiceTrainingList : List<TajvidVoiceTraining>
    {
        public TajvidVoiceTrainingList()
            : base()
        {
        }

        public TajvidVoiceTrainingList(int capacity)
            : base(capacity)
        {
        }
    }
}
