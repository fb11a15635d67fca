/*
 * Holds a status code and a reason, plus two lists, one of protocol entries and one of event
 * replies, that start empty and grow through the two Adicionar methods. The lists are exposed as
 * IEnumerable views over the same List objects, so an enumerable read earlier shows entries added
 * later. Adding while a caller is enumerating makes that enumeration throw
 * InvalidOperationException.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class RetornoConsultaSituacaoFacade : IRetornoConsultaSituacaoFacade
    {
        private readonly IList<IProtocoloConsultaSituacaoNFeFacade> _protocolosConsultaSituacaoNfeFacade;
        private readonly IList<IRetornoEnvioEventoFacade> _retornosEnvioEventoFacade;
        public RetornoConsultaSituacaoFacade(int codigoStatus, string motivo)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            _retornosEnvioEventoFacade = new List<IRetornoEnvioEventoFacade>();
            _protocolosConsultaSituacaoNfeFacade = new List<IProtocoloConsultaSituacaoNFeFacade>();
        }

        public int CodigoStatus { get; }
        public string Motivo { get; }
        public IEnumerable<IProtocoloConsultaSituacaoNFeFacade> ProtocolosConsultaSituacaoNfeFacade => _protocolosConsultaSituacaoNfeFacade;

        public void AdicionarProtocoloConsultaSituacaoNfeFacade(IProtocoloConsultaSituacaoNFeFacade protocoloConsultaSituacaoNfeFacade)
        {
            // Null arguments are skipped without error. Duplicates are kept, so adding the same
            // instance twice lists it twice, in insertion order.
            if (protocoloConsultaSituacaoNfeFacade != null)
            {
                _protocolosConsultaSituacaoNfeFacade.Add(protocoloConsultaSituacaoNfeFacade);
            }
        }

        public IEnumerable<IRetornoEnvioEventoFacade> RetornoEnvioEventoFacade => _retornosEnvioEventoFacade;

        public void AdicionarRetornoEnvioEventoFacade(IRetornoEnvioEventoFacade retornoEnvioEventoFacade)
        {
            // Same rule as for protocols: null is ignored, and every other reply is appended at
            // the end.
            if (retornoEnvioEventoFacade != null)
            {
                _retornosEnvioEventoFacade.Add(retornoEnvioEventoFacade);
            }
        }
    }
}
