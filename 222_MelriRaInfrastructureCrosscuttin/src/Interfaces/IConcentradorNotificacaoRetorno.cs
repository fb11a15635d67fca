namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    /// <summary>
    /// A notification that a nozzle's communication came back.
    /// </summary>
    public interface IConcentradorNotificacaoRetorno : IConcentradorNotificacao
    {
    }
}
