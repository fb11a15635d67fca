namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A situation in which the movement is still pending: it may be invoiced or changed.
    /// </summary>
    public interface IPendente
    {
    }
}
