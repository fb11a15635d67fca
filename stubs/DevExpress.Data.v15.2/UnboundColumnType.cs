// Stand-in for DevExpress.Data.UnboundColumnType (DevExpress.Data.v15.2): the value type of a field
// that the code computes instead of reading it from the data source.
namespace DevExpress.Data
{
    public enum UnboundColumnType
    {
        Bound,
        Decimal,
        String
    }
}
