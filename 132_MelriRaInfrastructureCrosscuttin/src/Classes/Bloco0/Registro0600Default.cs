/*
 * Builds record 0600, a cost centre entry with its change date, code and description. Only the
 * date is validated: reading DT_ALT adds a message to Erros when it still holds the default value.
 * Layout reads the fields in order, each formatted to the record's width, adds the delimiter and
 * trims the line.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0600Default : Registro, IRegistro0600
    {
        #region Propriedades

        /// <summary>
        ///     Ocorrencia do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        /// <summary>
        ///     Identificação do Registro Bloco
        /// </summary>
        public override string REG => "0600";

        /// <summary>
        ///     Data da alteração
        /// </summary>
        private DateTime _dtAlt;

        public virtual DateTime DT_ALT
        {
            get
            {
                // A DateTime that was never set is MinValue, so it lands here, and any time on
                // that day counts as missing too.
                if (_dtAlt.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data da alteração não foi informado.");
                return _dtAlt;
            }
            set { _dtAlt = value; }
        }

        /// <summary>
        ///     Código do centro de custo.
        /// </summary>
        public string COD_CCUS { get; set; }

        /// <summary>
        ///     Descrição do centro de custo.
        /// </summary>
        public string CCUS { get; set; }

        /// <summary>
        ///     Layout
        /// </summary>
        public override string Layout()
        {
            // COD_CCUS and CCUS are formatted to 60 characters each with no blank check, unlike
            // DT_ALT.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4) + DT_ALT.FormatarDataSpedFiscal()
            + COD_CCUS.FormatarAlfanumericoSpedFiscal(60) + CCUS.FormatarAlfanumericoSpedFiscal(60) + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
