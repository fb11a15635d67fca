using System;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Authorization protocol of one document of a batch.
    /// </summary>
    public interface IProtocoloRecebimentoNFeFacade
    {
        int CodigoStatus { get; }
        string Motivo { get; }
        DateTime DataHoraRecibo { get; }
        string ChaveAcesso { get; }
        string Protocolo { get; }
        string MensagemSefaz { get; }
    }
}
