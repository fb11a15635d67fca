/*
 * Models record 0175, the child record that Registro0150Default collects, and renders it as one
 * delimited line. All three fields are required. Their getters check them and report problems
 * through the inherited Erros collection when Layout reads them.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0175Default : Registro, IRegistro0175
    {
        private string _nrCampo;
        private string _contAnt;
        private DateTime _dtAlt;

        #region Propriedades

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "0175";

        public virtual DateTime DT_ALT
        {
            get
            {
                // An unset DateTime equals DateTime.MinValue, so comparing dates detects a value
                // never assigned; any time on that first day also counts as missing.
                if (_dtAlt.Date == DateTime.MinValue.Date)
                {
                    base.Erros.Add("Campo Data da alteração não foi informado.");
                }

                return _dtAlt;
            }
            set
            {
                _dtAlt = value;
            }
        }

        public virtual string NR_CAMPO
        {
            get
            {
                // A blank NR_CAMPO or CONT_ANT is reported with a message but still returned,
                // possibly null, to the formatter.
                if (string.IsNullOrWhiteSpace(_nrCampo))
                {
                    base.Erros.Add("Campo Código do participante não foi informado.");
                }

                return _nrCampo;
            }
            set
            {
                _nrCampo = value;
            }
        }

        public virtual string CONT_ANT
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_contAnt))
                {
                    base.Erros.Add("Campo Código do participante não foi informado.");
                }

                return _contAnt;
            }
            set
            {
                _contAnt = value;
            }
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Order: REG 4, DT_ALT through FormatarDataSpedFiscal, NR_CAMPO 2, CONT_ANT 100, then the
        /// delimiter.
        /// </summary>
        public override string Layout()
        {
            string result = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                Formatos.FormatarDataSpedFiscal(DT_ALT) +
                Formatos.FormatarAlfanumericoSpedFiscal(NR_CAMPO, 2) +
                Formatos.FormatarAlfanumericoSpedFiscal(CONT_ANT, 100) +
                Formatos.Delimitador;

            return result.Trim();
        }

        #endregion
    }
}
