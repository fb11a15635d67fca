namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A quotation open to the suppliers' proposals.
    /// </summary>
    public class Aberta : SituacaoCotacao, ICotacaoEmAndamento, IRecebeProposta
    {
        public Aberta() : base(2, "Aberta", "#0000FF", "Abrir")
        {
        }
    }
}
