/*
 * Models the 0005 record of block 0 and renders it as one delimited line. Required text fields are
 * checked lazily: their getters add a message to the inherited Erros collection when blank. Layout
 * reads every field once while joining the fixed-width segments, so calling it runs these checks.
 * NUM, COMPL, FONE, FAX and EMAIL have no check and pass through as set.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0005Default : Registro, IRegistro0005
    {
        /// <summary>
        /// Backing fields for the four checked properties; the setters store the value unchanged
        /// and the getters do the check.
        /// </summary>
        private string _fantasia;
        private string _cep;
        private string _end;
        private string _bairro;
        #region Propriedades

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "0005";

        public virtual string FANTASIA
        {
            get
            {
                // Null, empty and whitespace-only values all count as missing. The message is
                // added on every read that finds the field blank, and the stored value, possibly
                // null, is still returned.
                if (string.IsNullOrWhiteSpace(_fantasia))
                {
                    base.Erros.Add("Campo Fantasia não foi informado.");
                }

                return _fantasia;
            }
            set
            {
                _fantasia = value;
            }
        }
        public virtual string CEP
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_cep))
                {
                    base.Erros.Add("Campo CEP não foi informado.");
                }
                return _cep;
            }
            set
            {
                _cep = value;
            }
        }
        public virtual string END
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_end))
                {
                    base.Erros.Add("Campo Endereço não foi informado.");
                }

                return _end;
            }
            set
            {
                _end = value;
            }
        }
        public virtual string NUM { get; set; }
        public virtual string COMPL { get; set; }
        public virtual string BAIRRO
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_bairro))
                {
                    base.Erros.Add("Campo Bairro não foi informado.");
                }

                return _bairro;
            }
            set
            {
                _bairro = value;
            }
        }
        public virtual string FONE { get; set; }
        public virtual string FAX { get; set; }
        public virtual string EMAIL { get; set; }
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Segments in order with widths: REG 4, FANTASIA 60, CEP 8, END 60, NUM 10, COMPL 60,
        /// BAIRRO 60, FONE 11, FAX 11, EMAIL 255, then the delimiter. Each call reads the checked
        /// getters again, so calling it twice adds the messages for missing fields twice.
        /// </summary>
        public override string Layout()
        {
            string result = string.Empty +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(FANTASIA, 60) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(CEP, 8) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(END, 60) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(NUM, 10) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(COMPL, 60) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(BAIRRO, 60) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(FONE, 11) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(FAX, 11) +
                Types.Formatos.FormatarAlfanumericoSpedFiscal(EMAIL, 255, false) +
                Types.Formatos.Delimitador;

            return result.Trim();
        }

        #endregion
    }
}
