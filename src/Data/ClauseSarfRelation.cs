/*
 * Pairs one Clause with the SarfList related to it; the constructor stores both as given and the
 * read/write properties can replace either later, with no check for null.
 */
namespace Quran.Data
{
    public class ClauseSarfRelation
    {
        private Clause clause;

        private SarfList relSarfs;

        public ClauseSarfRelation(Clause clause, SarfList relSarfs)
        {
            this.clause = clause;
            this.relSarfs = relSarfs;
        }
        public Clause Clause
        {
            get
            {
                return this.clause;
            }

            set
            {
                this.clause = value;
            }
        }

        public SarfList RelatedSarfs
        {
            get
            {
                return this.relSarfs;
            }

            set
            {
                this.relSarfs = value;
            }
        }
    }
}
