/*
 * Row cursor: Next or NextRow advances, and the properties report row ids, status, row count and
 * ordering.
 */
namespace Brimetia.PolyAPI
{
    public interface IPolyData
    {
        bool Next();
        bool NextRow(int coloumns, out object[] values);

        int Rows { get; }
        uint ServerRowId { get; }
        uint ClientRowId { get; }
        PolyRowStatus Status { get; }
        uint PriorRowId { get; }

        bool Ordered { get; }
    }
}
