/*
 * Models record 0190, a unit of measure with its code and description, and renders it as one
 * delimited line. Both fields are required: their getters add a message to the inherited Erros
 * collection when blank, so the messages are collected as Layout reads them.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0190Default : Registro, IRegistro0190
    {
        private string _unid;
        private string _descr;

        #region Propriedades

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "0190";
        /// <summary>
        /// Código da unidade de medida.
        /// </summary>
        public virtual string UNID
        {
            get
            {
                // Each read that finds the value blank adds the message again and returns the
                // stored value unchanged, possibly null.
                if (string.IsNullOrWhiteSpace(_unid))
                {
                    base.Erros.Add("Campo Código da unidade não foi informado.");
                }

                return _unid;
            }
            set
            {
                _unid = value;
            }
        }

        /// <summary>
        /// Descrição da unidade de medida.
        /// </summary>
        public virtual string DESCR
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_descr))
                {
                    base.Erros.Add("Campo Descrição da unidade não foi informado.");
                }

                return _descr;
            }
            set
            {
                _descr = value;
            }
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// UNID gets width 6 and DESCR gets width 255 with the extra false argument, the same form
        /// used for EMAIL in records 0005 and 0100.
        /// </summary>
        public override string Layout()
        {
            string result = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                Formatos.FormatarAlfanumericoSpedFiscal(UNID, 6) +
                Formatos.FormatarAlfanumericoSpedFiscal(DESCR, 255, false) +
                Formatos.Delimitador;

            return result.Trim();
        }

        #endregion
    }
}
