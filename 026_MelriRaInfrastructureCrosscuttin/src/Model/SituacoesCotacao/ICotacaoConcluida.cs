namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A quotation that has come to its end, closed or cancelled.
    /// </summary>
    public interface ICotacaoConcluida
    {
    }
}
