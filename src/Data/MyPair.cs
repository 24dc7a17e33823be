using System;
using System.Xml.Serialization;

namespace Quran.Data
{
    /// <summary>
    /// A pair of objects (no dictionary)
    /// </summary>
    /// <typeparam name="T1">Type of first item.</typeparam>
    /// <typeparam name="T2">Type of second item.></typeparam>
    [XmlTypeAttribute(TypeName = "MyPair")]
    [Serializable]
    public class MyPair<T1, T2>
    {
        /// <summary>
        /// The public fields are the storage behind First and Second, so writing a field or a
        /// property changes the same value. The XML type name is "MyPair" for every pair of type
        /// arguments.
        /// </summary>
        public T1 first;
        public T2 second;

        /// <summary>
        /// Empty 
        /// </summary>
        public MyPair()
        {
        }

        /// <summary>
        /// First Item
        /// </summary>
        public T1 First
        {
            get { return first; }
            set { first = value; }
        }

        /// <summary>
        /// Second Item
        /// </summary>
        public T2 Second
        {
            get { return second; }
            set { second = value; }
        }
    }
}
