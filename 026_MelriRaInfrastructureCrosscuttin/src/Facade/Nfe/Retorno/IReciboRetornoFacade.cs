using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Answer to a batch receipt query, with the protocol of each document.
    /// </summary>
    public interface IReciboRetornoFacade
    {
        int CodigoStatus { get; }
        string Motivo { get; }
        DateTime DataHoraRecibo { get; }
        long NumeroRecibo { get; }
        int TipoAmbiente { get; }
        IEnumerable<IProtocoloRecebimentoNFeFacade> ProtocolosRecebimentoNFeFacade { get; }
    }
}
