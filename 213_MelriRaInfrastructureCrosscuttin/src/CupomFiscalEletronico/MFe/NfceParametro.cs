/*
 * Carries the inputs Nfce reads for each integrator call; every value is fixed at construction
 * except NumeroSessao.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class NfceParametro : INfceParametro
    {
        public NfceParametro(string versaoDados, int codigoUf, string dados, string chaveAcesso, DateTime dataHora, decimal valor, int tipoAmbiente)
        {
            VersaoDados = versaoDados;
            CodigoUf = codigoUf;
            Dados = dados;
            ChaveAcesso = chaveAcesso;
            DataHora = dataHora;
            Valor = valor;
            TipoAmbiente = tipoAmbiente;
        }

        /// <summary>
        /// Shorter form for calls that need no key: ChaveAcesso stays null, DataHora is
        /// DateTime.MinValue and Valor is 0.
        /// </summary>
        public NfceParametro(string versaoDados, int codigoUf, string dados, int tipoAmbiente)
        {
            VersaoDados = versaoDados;
            CodigoUf = codigoUf;
            Dados = dados;
            TipoAmbiente = tipoAmbiente;
        }
        /// <summary>
        /// Each read yields a new random value from 1 to 999998, because Next excludes its upper
        /// bound; read it once and keep it when the same number is needed twice.
        /// </summary>
        public int NumeroSessao => new Random().Next(1, 999999);

        public string VersaoDados { get; }
        public int CodigoUf { get; }
        public string Dados { get; }
        public string ChaveAcesso { get; }
        public DateTime DataHora { get; }
        public decimal Valor { get; }

        /// <summary>
        /// Nfce treats 1 as production and any other value as homologation when choosing method
        /// names.
        /// </summary>
        public int TipoAmbiente { get; }
    }
}
