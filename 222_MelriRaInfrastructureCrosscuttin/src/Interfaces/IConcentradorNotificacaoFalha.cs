namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    /// <summary>
    /// A notification of a nozzle's failure of communication.
    /// </summary>
    public interface IConcentradorNotificacaoFalha : IConcentradorNotificacao
    {
    }
}
