/*
 * Models record 0015, the state abbreviation and state registration of the substituted taxpayer,
 * and renders it as a delimited line. Both fields are required and checked on read: the getter
 * adds a message to Erros when the value is blank and still returns it. Layout reads each field
 * once, so calling Layout collects the messages.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0015Default : Registro, IRegistro0015
    {
        private string _ufSt;
        private string _ieSt;

        #region Propriedades

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "0015";

        public virtual string UF_ST
        {
            get
            {
                // Null, empty or whitespace all trigger the message, and any later read adds it
                // again.
                if (string.IsNullOrWhiteSpace(_ufSt))
                {
                    base.Erros.Add("Campo Sigla da unidade da federação do contribuinte substituído não foi informado.");
                }

                return _ufSt;
            }
            set
            {
                _ufSt = value;
            }
        }
        public virtual string IE_ST
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_ieSt))
                {
                    base.Erros.Add("Campo Inscrição Estadual do contribuinte substituído não foi informado.");
                }

                return _ieSt;
            }
            set
            {
                _ieSt = value;
            }
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Widths: REG 4, UF_ST 2, IE_ST 14, then the delimiter.
        /// </summary>
        public override string Layout()
        {
            string result = string.Empty +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(UF_ST, 2) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(IE_ST, 14) +
                Types.Formatos.Delimitador;

            return result.Trim();
        }

        #endregion
    }
}
