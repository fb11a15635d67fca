namespace MelriRa.Infrastructure.Crosscutting.Attributes
{
    /// <summary>
    /// Position of a record or field in the order its layout writes it.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All, Inherited = true)]
    public class OrdemAttribute : System.Attribute
    {
        public OrdemAttribute(int ordem)
        {
            Ordem = ordem;
        }

        public int Ordem { get; }
    }
}
