/*
 * Holds a ghari's numeric id and name as a simple mutable pair of values.
 */
namespace Quran.Data
{
	/// <summary>
	/// Summary description for Ghari.
	/// </summary>
	public class Ghari
	{
        private int ghariId;
        private string ghariName;

        public Ghari(int ghariId, string ghariName)
        {
            this.ghariId = ghariId;
            this.ghariName = ghariName;
        }

        /// <summary>
        /// Leaves the id at 0 and the name null until the properties are set.
        /// </summary>
        public Ghari()
        {
        }

        public int GhariId
        {
            get { return this.ghariId; }
            set { this.ghariId = value; }
        }
        
        public string GhariName
        {
            get { return this.ghariName; }
            set { this.ghariName = value; }
        }
	}
}
