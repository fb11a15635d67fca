namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    /// <summary>
    /// Correction letter request: batch id, access key, sequence and the correction text.
    /// </summary>
    public interface ICartaCorrecaoFacade
    {
        string IdLoteCce { get; }
        string ChaveAcesso { get; }
        int Sequencia { get; }
        string MensagemCorrecao { get; }
    }
}
