using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Data of one consumer-invoice (NFC-e) request sent through the fiscal integrator.
    /// </summary>
    public interface INfceParametro
    {
        int NumeroSessao { get; }
        string VersaoDados { get; }
        int CodigoUf { get; }
        string Dados { get; }
        string ChaveAcesso { get; }
        DateTime DataHora { get; }
        decimal Valor { get; }
        int TipoAmbiente { get; }
    }
}
