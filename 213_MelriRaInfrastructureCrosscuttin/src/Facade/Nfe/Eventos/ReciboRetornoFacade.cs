/*
 * Holds the header of a receipt reply plus a protocol list that starts empty and grows only
 * through AdicionarProtocoloRecebimentoNFeFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class ReciboRetornoFacade : IReciboRetornoFacade
    {
        /// <summary>
        /// Kept private so that entries can only be added through the method, which drops nulls.
        /// </summary>
        private readonly IList<IProtocoloRecebimentoNFeFacade> _protocolosRecebimentoNFeFacade;

        public ReciboRetornoFacade(int codigoStatus, string motivo, DateTime dataHoraRecibo, long numeroRecibo, int tipoAmbiente)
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

        /// <summary>
        /// Returns the same list instance rather than a copy, so entries added later are visible to
        /// anyone already holding it.
        /// </summary>
        public IEnumerable<IProtocoloRecebimentoNFeFacade> ProtocolosRecebimentoNFeFacade { get => _protocolosRecebimentoNFeFacade; }

        public void AdicionarProtocoloRecebimentoNFeFacade(IProtocoloRecebimentoNFeFacade protocoloRecebimentoNFeFacade)
        {
            // A null argument is ignored silently; duplicates are kept, in insertion order.
            if (protocoloRecebimentoNFeFacade != null)
                _protocolosRecebimentoNFeFacade.Add(protocoloRecebimentoNFeFacade);
        }
    }
}
