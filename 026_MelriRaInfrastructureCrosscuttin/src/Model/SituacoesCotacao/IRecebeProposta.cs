namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A quotation that accepts the suppliers' proposals.
    /// </summary>
    public interface IRecebeProposta
    {
    }
}
