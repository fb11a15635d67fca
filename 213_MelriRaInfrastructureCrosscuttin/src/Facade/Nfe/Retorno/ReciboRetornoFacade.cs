/*
 * Holds the reply to a receipt query: five fixed header values plus a growing list of protocol
 * entries. The header is set once in the constructor. Protocols are appended afterwards, one call
 * per entry, and read back in insertion order.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno
{
    public class ReciboRetornoFacade : IReciboRetornoFacade
    {
        /// <summary>
        /// Created empty in the constructor and only grown through
        /// AdicionarProtocoloRecebimentoNFeFacade. No member removes entries.
        /// </summary>
        private readonly IList<IProtocoloRecebimentoNFeFacade> _protocolosRecebimentoNFeFacade;

        public ReciboRetornoFacade(int codigoStatus, string motivo, DateTime dataHoraRecibo, long numeroRecibo,
                                   int tipoAmbiente)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            DataHoraRecibo = dataHoraRecibo;
            NumeroRecibo = numeroRecibo;
            TipoAmbiente = tipoAmbiente;
            _protocolosRecebimentoNFeFacade = new List<IProtocoloRecebimentoNFeFacade>();
        }

        public int CodigoStatus { get; }

        public string Motivo { get; }

        public DateTime DataHoraRecibo { get; }

        public long NumeroRecibo { get; }

        public int TipoAmbiente { get; }
        
        public IEnumerable<IProtocoloRecebimentoNFeFacade> ProtocolosRecebimentoNFeFacade
        {
            // Returns the list itself rather than a snapshot, so entries added later are visible
            // through sequences already handed out. If an entry is added while a caller is
            // enumerating, List throws InvalidOperationException.
            get { return _protocolosRecebimentoNFeFacade; }
        }

        public void AdicionarProtocoloRecebimentoNFeFacade(IProtocoloRecebimentoNFeFacade protocoloRecebimentoNFeFacade)
        {
            // A null argument is skipped without error. Duplicates are kept, and insertion order
            // is preserved.
            if (protocoloRecebimentoNFeFacade != null)
            {
                _protocolosRecebimentoNFeFacade.Add(protocoloRecebimentoNFeFacade);
            }
        }
    }
}
