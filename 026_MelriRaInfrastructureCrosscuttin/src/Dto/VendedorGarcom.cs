namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// A seller or waiter that a micro terminal order names, found by the code typed on the
    /// terminal; its commission applies to the order's items.
    /// </summary>
    public class VendedorGarcom
    {
        public VendedorGarcom(string id, string nome, long codigoInterno, decimal percentualComissao)
        {
            Id = id;
            Nome = nome;
            CodigoInterno = codigoInterno;
            PercentualComissao = percentualComissao;
        }

        public string Id { get; }
        public string Nome { get; }
        public long CodigoInterno { get; }
        public decimal PercentualComissao { get; }
    }
}
