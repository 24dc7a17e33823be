/*
 * Plain list of SarfCorrelation items; the second constructor only presizes the backing storage to
 * the given capacity.
 */
using System.Collections.Generic;

namespace Quran.Data
{
   public class SarfCorrelationList : List<SarfCorrelation>
    {
       public SarfCorrelationList()
           : base()
       {
       }
       public SarfCorrelationList(int capacity)
           : base(capacity)
       {
       }
    }
}
