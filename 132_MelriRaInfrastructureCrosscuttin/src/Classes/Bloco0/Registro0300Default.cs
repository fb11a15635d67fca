/*
 * Models one 0300 record and renders it as a single delimited line. The three checked properties
 * are COD_IND_BEM, DESCR_ITEM and COD_CTA. Their getters add a message to Erros whenever the
 * stored value is null, empty or whitespace, and they still return that value. Layout reads every
 * field in a fixed order, so building the line is also what records the missing-field messages.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using TipoDeOcorrencia = MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0300Default : Registro, IRegistro0300
    {
        private string _codIndBem;
        private string _descrItem;
        private string _codCta;

        public override string REG
        {
            get { return "0300"; }
        }


        public virtual string COD_IND_BEM
        {
            get
            {
                // The check runs on each read, not on assignment. A blank value read twice, for
                // example by two Layout calls, adds the same message twice.
                if (String.IsNullOrWhiteSpace(_codIndBem))
                    Erros.Add("Campo Código do bem ou componente não foi informado.");

                return _codIndBem;

            }
            set { _codIndBem = value; }
        }

        /// <summary>
        /// Not validated. Layout casts it to int and emits it in a width-1 field, so only an enum
        /// value that renders as one character fits.
        /// </summary>
        public virtual IdentificacaoDoTipoDeMercadoria IDENT_MERC { get; set; }


        public virtual string DESCR_ITEM
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_descrItem))
                    Erros.Add("Campo Descrição do item não foi informado.");

                return _descrItem;

            }
            set { _descrItem = value; }
        }

        /// <summary>
        /// COD_PRNC and NR_PARC have no blank check and never add to Erros.
        /// </summary>
        public virtual string COD_PRNC { get; set; }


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

        public virtual int? NR_PARC { get; set; }

        /// <summary>
        /// Marked optional, unlike 0990 which reports Obrigatorio.
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }


        /// <summary>
        /// Concatenates REG, COD_IND_BEM, IDENT_MERC, DESCR_ITEM, COD_PRNC, COD_CTA and NR_PARC in
        /// that order, passing widths 4, 60, 1, 255, 60, 60 and 3. It then appends the delimiter
        /// and trims the result. Changing the order changes the output line.
        /// </summary>
        public override string Layout()
        {
            return (
             string.Empty
             + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
             + Formatos.FormatarAlfanumericoSpedFiscal(COD_IND_BEM, 60)
             + Formatos.FormatarAlfanumericoSpedFiscal((int)IDENT_MERC, 1)
             + Formatos.FormatarAlfanumericoSpedFiscal(DESCR_ITEM, 255)
             + Formatos.FormatarAlfanumericoSpedFiscal(COD_PRNC, 60)
             + Formatos.FormatarAlfanumericoSpedFiscal(COD_CTA, 60)
             + Formatos.FormatarNumericoSpedFiscal(NR_PARC, 3)
             + Formatos.Delimitador).Trim();
        }
    }
}
