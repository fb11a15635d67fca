using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Answer to a document status query: its protocols and events.
    /// </summary>
    public interface IRetornoConsultaSituacaoFacade
    {
        int CodigoStatus { get; }
        string Motivo { get; }
        IEnumerable<IProtocoloConsultaSituacaoNFeFacade> ProtocolosConsultaSituacaoNfeFacade { get; }
        IEnumerable<IRetornoEnvioEventoFacade> RetornoEnvioEventoFacade { get; }
    }
}
