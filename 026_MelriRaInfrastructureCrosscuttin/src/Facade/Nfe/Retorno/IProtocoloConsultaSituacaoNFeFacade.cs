namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Authorization protocol found by a status query.
    /// </summary>
    public interface IProtocoloConsultaSituacaoNFeFacade
    {
        int CodigoStatus { get; }
        string Motivo { get; }
        string NumeroProtocolo { get; }
    }
}
