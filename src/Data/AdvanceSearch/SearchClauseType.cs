/*
 * Operator that combines one attribute's several search values.
 */
namespace Quran.Data.AdvanceSearch
{
    public enum SearchClauseType { AND, OR }
}
