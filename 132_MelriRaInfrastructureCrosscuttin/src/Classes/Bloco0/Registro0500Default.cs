/*
 * Models one 0500 record and writes it as a delimited line. DT_ALT, COD_CTA and NOME_CTA are
 * checked when read: missing values add a message to Erros, and the stored value is still
 * returned. COD_NAT_CC, IND_CTA and NIVEL are never checked. Layout reads all six fields in an
 * order that differs from their declaration order.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using TipoDeOcorrencia = MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0500Default : Registro, IRegistro0500
    {
        /// <summary>
        /// An unassigned DateTime field holds DateTime.MinValue, which DT_ALT treats as "not
        /// informed".
        /// </summary>
        private DateTime _dtAlt;
        private string _codCta;
        private string _nomeCta;

        public override string REG
        {
            get { return "0500"; }
        }

        public virtual DateTime DT_ALT
        {
            get
            {
                // Compares only the date part, so any time of day on the minimum date also counts
                // as missing. A real date such as the first day of a month passes.
                if (_dtAlt.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data da alteração não foi informado.");

                return _dtAlt;

            }
            set { _dtAlt = value; }
        }

        public virtual string COD_NAT_CC { get; set; }

        public virtual string IND_CTA { get; set; }

        /// <summary>
        /// As a non-nullable int, NIVEL is 0 until set, and 0 is passed to the formatter unchanged.
        /// </summary>
        public virtual int NIVEL { get; set; }

        public virtual string COD_CTA
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_codCta))
                    Erros.Add("Campo Código da conta analítica não foi informado.");
                
                return _codCta;

            }
            set { _codCta = value; }
        }

        public virtual string NOME_CTA
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_nomeCta))
                    Erros.Add("Campo Nome da conta analítica não foi informado.");

                return _nomeCta;

            }
            set { _nomeCta = value; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }


        /// <summary>
        /// Emits REG (width 4), then DT_ALT through the date formatter. These are followed by
        /// COD_NAT_CC (2), IND_CTA (1), NIVEL (numeric, 5), COD_CTA (60) and NOME_CTA (60), then
        /// the delimiter, and the result is trimmed.
        /// </summary>
        public override string Layout()
        {
            return (
             string.Empty
             + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
             + Formatos.FormatarDataSpedFiscal(DT_ALT)
             + Formatos.FormatarAlfanumericoSpedFiscal(COD_NAT_CC, 2)
             + Formatos.FormatarAlfanumericoSpedFiscal(IND_CTA, 1)
             + Formatos.FormatarNumericoSpedFiscal(NIVEL, 5)
             + Formatos.FormatarAlfanumericoSpedFiscal(COD_CTA, 60)
             + Formatos.FormatarAlfanumericoSpedFiscal(NOME_CTA, 60)
             + Formatos.Delimitador).Trim();
        }
    }
}
