/*
 * Builds record 0205, which holds an item's former description and former code together with the
 * start and end dates of that period. Each field getter adds a message to Erros when its text is
 * blank or its date is unset, so the checks run whenever a field is read, as inside Layout. Layout
 * joins the formatted fields in fixed order, closes with Formatos.Delimitador and trims.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0205Default : Registro, IRegistro0205
    {
        #region Propriedades

        /// <summary>
        ///     Ocorrencia do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        /// <summary>
        ///     Identificação do Registro Bloco
        /// </summary>
        public override string REG => "0205";
        private string _descrAntItem;

        /// <summary>
        /// Virtual, like the other fields, so a subclass can replace the check or the value.
        /// </summary>
        public virtual string DESCR_ANT_ITEM
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_descrAntItem))
                    Erros.Add("Campo Descrição anterior do item não foi informado.");
                return _descrAntItem;
            }
            set { _descrAntItem = value; }
        }

        /// <summary>
        ///     Data inicial
        /// </summary>
        private DateTime _dtIni;

        public virtual DateTime DT_INI
        {
            get
            {
                // An unassigned DateTime equals DateTime.MinValue, and comparing only the date
                // part also treats any time on that first day as missing.
                if (_dtIni.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data inicial não foi informado.");
                return _dtIni;
            }
            set { _dtIni = value; }
        }

        /// <summary>
        ///     Data final
        /// </summary>
        private DateTime _dtFim;

        public virtual DateTime DT_FIM
        {
            get
            {
                if (_dtFim.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data final não foi informado.");
                return _dtFim;
            }
            set { _dtFim = value; }
        }

        /// <summary>
        ///     Código anterior do item
        /// </summary>
        private string _codAntItem;

        /// <summary>
        /// Unlike COD_ANT_ITEM on Registro0200Default, which has no check, a blank value here is
        /// reported in Erros.
        /// </summary>
        public virtual string COD_ANT_ITEM
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codAntItem))
                    Erros.Add("Campo Código anterior do item não foi informado.");
                return _codAntItem;
            }
            set { _codAntItem = value; }
        }

        /// <summary>
        ///     Layout
        /// </summary>
        public override string Layout()
        {
            // Reading the fields in this order puts missing-field messages into Erros as
            // description, start date, end date, then former code; the dates pass through
            // FormatarDataSpedFiscal with no width argument.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4)
                + DESCR_ANT_ITEM.FormatarAlfanumericoSpedFiscal(255) + DT_INI.FormatarDataSpedFiscal()
                + DT_FIM.FormatarDataSpedFiscal() + COD_ANT_ITEM.FormatarAlfanumericoSpedFiscal(60)
                + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
