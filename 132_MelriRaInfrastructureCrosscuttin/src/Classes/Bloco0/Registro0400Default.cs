/*
 * Models one 0400 record and writes it as a delimited line. COD_NAT and DESCR_NAT are checked when
 * read: a null, empty or whitespace value adds a message to Erros but is still returned. Layout
 * reads both while building the line, so rendering and validation happen together, and each Layout
 * call repeats the checks.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using TipoDeOcorrencia = MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0400Default : Registro, IRegistro0400
    {
        private string _codNat;
        private string _descrNat;
        public override string REG
        {
            get { return "0400"; }
        }


        /// <summary>
        /// Blank values are accepted by the setter and only reported on a later read, so an empty
        /// code still reaches Layout.
        /// </summary>
        public virtual string COD_NAT
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_codNat))
                    Erros.Add("Campo Código da natureza não foi informado.");

                return _codNat;

            }
            set { _codNat = value; }
        }


        public virtual string DESCR_NAT
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_descrNat))
                    Erros.Add("Campo Descrição da natureza não foi informado.");

                return _descrNat;

            }
            set { _descrNat = value; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }


        /// <summary>
        /// Emits REG, COD_NAT and DESCR_NAT with widths 4, 10 and 255, followed by the delimiter.
        /// The whole string is then trimmed.
        /// </summary>
        public override string Layout()
        {
            return (
             string.Empty
             + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
             + Formatos.FormatarAlfanumericoSpedFiscal(COD_NAT, 10)
             + Formatos.FormatarAlfanumericoSpedFiscal(DESCR_NAT, 255)
             + Formatos.Delimitador).Trim();
        }
    }
}
