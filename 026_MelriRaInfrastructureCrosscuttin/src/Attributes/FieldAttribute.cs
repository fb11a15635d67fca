namespace MelriRa.Infrastructure.Crosscutting.Attributes
{
    /// <summary>
    /// Describes a field of a layout record: its number in the record, its size, its kind and its
    /// decimal places.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = true)]
    public class FieldAttribute : System.Attribute
    {
        public FieldAttribute(int order, int size = 0, DataType type = DataType.Default, int Decimals = 0)
        {
            Order = order;
            Size = size;
            Type = type;
            this.Decimals = Decimals;
        }

        public FieldAttribute(int order, DataType type) : this(order, 0, type)
        {
        }

        public int Order { get; }

        public int Size { get; }

        public DataType Type { get; }

        public int Decimals { get; set; }

        public int Position { get; set; }

        public bool UseTrimInvert { get; set; }
    }
}
