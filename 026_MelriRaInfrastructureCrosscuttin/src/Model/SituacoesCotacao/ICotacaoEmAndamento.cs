namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A quotation still in progress: its items and suppliers may change and it may be cancelled.
    /// </summary>
    public interface ICotacaoEmAndamento
    {
    }
}
