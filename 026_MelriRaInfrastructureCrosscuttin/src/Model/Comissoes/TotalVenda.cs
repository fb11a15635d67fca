namespace MelriRa.Infrastructure.Crosscutting.Model.Comissoes
{
    /// <summary>
    /// Total da venda (code 1).
    /// </summary>
    public class TotalVenda : TipoComissao
    {
        public TotalVenda() : base(1, "Total da venda")
        {
        }
    }
}
