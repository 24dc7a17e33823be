/*
 * Mutable record that ties a joza id and a file Guid to a Ghari value and a FileType value. It can
 * be filled through the four-argument constructor or through the properties.
 */
using System;

namespace Quran.Data
{
    public class JozaFiles
    {
        private int jozaId;
        private Guid fileId;
        private Ghari ghari;
        private FileType type;

        /// <summary>
        /// Leaves jozaId at 0 and fileId at Guid.Empty, with ghari and type at their type defaults,
        /// until the properties are assigned.
        /// </summary>
        public JozaFiles()
        {
        }
        public JozaFiles(int jozaId, Guid fileId, Ghari ghari, FileType type)
        {
            this.jozaId = jozaId;
            this.fileId = fileId;
            this.ghari = ghari;
            this.type = type;
        }
        public int JozaId
        {
            get { return jozaId; }
            set { jozaId = value; }
        }
        public Guid FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }
        public Ghari Ghari
        {
            get { return ghari; }
            set { ghari = value; }
        }
        /// <summary>
        /// The FileType value is exposed as Type, so it differs from its field name.
        /// </summary>
        public FileType Type
        {
            get { return type; }
            set { type = value; }
        }

    }
}
