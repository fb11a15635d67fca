/*
 * Reads the device-status part of a pipe-split SAT status reply. The array keeps the common header
 * at indexes 0 to 4, and each property here reads one fixed index from 5 to 27 on demand through
 * SatFunctions. Enum fields are mapped from their text by RetornarValorPelaDescription, and date
 * fields are parsed with the SAT formats from Formatos. An instance is obtained with Criar()
 * followed by ComRetorno(array), and the object ComRetorno returns is the one callers read from.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatStatus : ISatStatus
    {
        private string[] _retorno = new string[0];

        private SatStatus() { }
        private SatStatus(string[] retorno)
        {
            _retorno = retorno;
        }

        public static SatStatus Criar()
        {
            return new SatStatus();
        }

        /// <summary>
        /// Stores the array on this instance too, but returns a new SatStatus holding the same
        /// array reference, and that result is the one callers use.
        /// </summary>
        public ISatStatus ComRetorno(string[] retorno)
        {
            _retorno = retorno;
            return new SatStatus(_retorno);
        }

        public string NumeroSerieSat => SatFunctions.ToStringOrEmpty(_retorno, 5);

        public RedeLanSat TipoLan => SatFunctions.ToStringOrEmpty(_retorno, 6).RetornarValorPelaDescription<RedeLanSat>();

        public string LanIp => SatFunctions.ToStringOrEmpty(_retorno, 7);

        public string LanMac => SatFunctions.ToStringOrEmpty(_retorno, 8);

        public string LanMask => SatFunctions.ToStringOrEmpty(_retorno, 9);

        public string LanGw => SatFunctions.ToStringOrEmpty(_retorno, 10);

        public string LanDns1 => SatFunctions.ToStringOrEmpty(_retorno, 11);

        public string LanDns2 => SatFunctions.ToStringOrEmpty(_retorno, 12);

        public StatusLanSat StatusLan => SatFunctions.ToStringOrEmpty(_retorno, 13).RetornarValorPelaDescription<StatusLanSat>();

        public NivelBateriaSat NivelBateria => SatFunctions.ToStringOrEmpty(_retorno, 14).RetornarValorPelaDescription<NivelBateriaSat>();

        public string MemoriaTotal => SatFunctions.ToStringOrEmpty(_retorno, 15);

        public string MemoriaUsada => SatFunctions.ToStringOrEmpty(_retorno, 16);

        /// <summary>
        /// Dates at indexes 17, 23 and 24 use the full date-time SAT format. The certificate dates
        /// at 25 and 26 use the date-only format.
        /// </summary>
        public DateTime DataHoraAtual => SatFunctions.ToDateTimeOrMinValue(_retorno, 17, Formatos.FormatoAnoMesDiaHoraMinutoSegundoSat());

        public string VersaoSoftwareBasico => SatFunctions.ToStringOrEmpty(_retorno, 18);

        public VersaoLayoutXml VersaoLayout
        {
            get
            {
                // Checks run by substring in this order, so "0.07" gives ZeroZeroSete. Text that
                // matches none of them, including an empty field, falls back to ZeroZeroSeis.
                var retorno = SatFunctions.ToStringOrEmpty(_retorno, 19);

                if (retorno.Contains("0.07"))
                {
                    return VersaoLayoutXml.ZeroZeroSete;
                }

                if (retorno.Contains("0.08"))
                {
                    return VersaoLayoutXml.ZeroZeroOito;
                }

                if (retorno.Contains("0.09"))
                {
                    return VersaoLayoutXml.ZeroZeroOito;
                }

                return VersaoLayoutXml.ZeroZeroSeis;
            }
        }

        public string UltimoCfeSat => SatFunctions.ToStringOrEmpty(_retorno, 20);

        public string ListaInicial => SatFunctions.ToStringOrEmpty(_retorno, 21);

        public string ListaFinal => SatFunctions.ToStringOrEmpty(_retorno, 22);

        public DateTime DataHoraUltimoCfeSat => SatFunctions.ToDateTimeOrMinValue(_retorno, 23, Formatos.FormatoAnoMesDiaHoraMinutoSegundoSat());

        public DateTime DataHoraUltimaComunicaoSefaz => SatFunctions.ToDateTimeOrMinValue(_retorno, 24, Formatos.FormatoAnoMesDiaHoraMinutoSegundoSat());

        public DateTime DataEmissaoCertificadoDigital => SatFunctions.ToDateTimeOrMinValue(_retorno, 25, Formatos.FormatoAnoMesDiaSat());

        public DateTime DataVencimentoCertificadoDigital => SatFunctions.ToDateTimeOrMinValue(_retorno, 26, Formatos.FormatoAnoMesDiaSat());

        public EstadoOperacionalSat EstadoOperacao
        {
            get
            {
                // TryParse leaves result at 0 when the field is missing or not numeric, so such a
                // reply casts 0 to EstadoOperacionalSat.
                int.TryParse(SatFunctions.ToStringOrEmpty(_retorno, 27), out var result);
                return (EstadoOperacionalSat) result;
            }
        }
    }
}
