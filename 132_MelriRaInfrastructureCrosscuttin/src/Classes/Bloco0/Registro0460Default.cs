/*
 * Models one 0460 record and writes it as a delimited line. COD_OBS and TXT are the only fields.
 * Each getter adds a message to Erros when its value is null, empty or whitespace, and still
 * returns it. Layout reads both, so rendering triggers validation on every call.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using TipoDeOcorrencia = MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0460Default : Registro, IRegistro0460
    {
        private string _codObs;
        private string _txt;

        public override string REG
        {
            get { return "0460"; }
        }

        /// <summary>
        /// The setter stores whatever it is given. The emptiness rule is applied only when the
        /// value is read.
        /// </summary>
        public virtual string COD_OBS
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_codObs))
                    Erros.Add("Campo Código da observação não foi informado.");

                return _codObs;

            }
            set { _codObs = value; }
        }

        public virtual string TXT
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_txt))
                    Erros.Add("Campo Descrição da observação não foi informado.");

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
        /// Emits REG, COD_OBS and TXT with widths 4, 6 and 255, then the delimiter, and trims the
        /// whole line.
        /// </summary>
        public override string Layout()
        {
            return (
             string.Empty
             + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
             + Formatos.FormatarAlfanumericoSpedFiscal(COD_OBS, 6)
             + Formatos.FormatarAlfanumericoSpedFiscal(TXT, 255)
             + Formatos.Delimitador).Trim();
        }
    }
}
