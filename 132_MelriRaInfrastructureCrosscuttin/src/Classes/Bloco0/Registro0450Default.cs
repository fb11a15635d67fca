/*
 * Models one 0450 record and writes it as a delimited line. COD_INF and TXT report a blank value
 * into Erros each time they are read, and still return it. Layout reads both, so every call of
 * Layout re-runs the checks. A record with both fields empty produces two messages per call.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using TipoDeOcorrencia = MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0450Default : Registro, IRegistro0450
    {
        private string _codInf;
        private string _txt;


        public override string REG
        {
            get { return "0450"; }
        }


        /// <summary>
        /// Only whitespace-level emptiness is checked. The value's length is not compared to the
        /// width of 6 used in Layout.
        /// </summary>
        public virtual string COD_INF
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_codInf))
                    Erros.Add("Campo Código da informação complementar não foi informado.");

                return _codInf;

            }
            set { _codInf = value; }
        }

        public virtual string TXT
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_txt))
                    Erros.Add("Campo Descrição da informação complementar não foi informado.");

                return _txt;

            }
            set { _txt = value; }
        }


        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;             
            }
        }


        /// <summary>
        /// Emits REG, COD_INF and TXT with widths 4, 6 and 255, plus the delimiter, and trims the
        /// final string.
        /// </summary>
        public override string Layout()
        {
            return (
             string.Empty
             + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
             + Formatos.FormatarAlfanumericoSpedFiscal(COD_INF, 6)
             + Formatos.FormatarAlfanumericoSpedFiscal(TXT, 255)
             + Formatos.Delimitador).Trim();
        }
    }
}
