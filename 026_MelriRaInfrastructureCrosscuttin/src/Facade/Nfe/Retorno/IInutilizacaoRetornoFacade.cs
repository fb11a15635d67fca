using System;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Answer to a number voiding request.
    /// </summary>
    public interface IInutilizacaoRetornoFacade
    {
        int CodigoStatus { get; }
        string Motivo { get; }
        string Protocolo { get; }
        DateTime DataHoraRecibo { get; }
    }
}
