/*
 * Holds the PIS credit fields of one C501 record and writes them as one delimited line through
 * Layout. The monetary and rate getters add a message to the inherited Erros collection only when
 * a value is negative, so zero passes. This differs from C481, where zero is rejected. NAT_BC_CRED
 * is an enum that Layout writes as its integer value. The formatted fields are joined in a fixed
 * order, followed by Formatos.Delimitador, and trimmed.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC501Default : Registro, IRegistroC501
    {
        /// <summary>
        /// These backing values start at zero, which all four getters accept. Leaving them unset
        /// does not produce an error.
        /// </summary>
        private decimal _vlItem;
        private decimal _vlBcPis;
        private decimal _aliqPis;
        private decimal _vlPis;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "C501";

        public virtual int CST_PIS { get; set; }

        public virtual decimal VL_ITEM
        {
            get
            {
                // Only values below zero are flagged. For example, 0 passes and -0.01 adds the
                // message, and the value is returned in both cases.
                if (_vlItem < decimal.Zero)
                {
                    Erros.Add("Valor total do item inválido.");
                }

                return _vlItem;
            }

            set { _vlItem = value; }
        }

        /// <summary>
        /// NAT_BC_CRED is stored without validation.
        /// </summary>
        public virtual Types.CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }

        public virtual decimal VL_BC_PIS
        {
            get
            {
                // The check rejects only negatives, so a base of zero is written without an error.
                if (_vlBcPis < decimal.Zero)
                {
                    Erros.Add("Campo Valor da base de cálculo do PIS inválido.");
                }

                return _vlBcPis;
            }
            set { _vlBcPis = value; }
        }

        public virtual decimal ALIQ_PIS
        {
            get
            {
                // The rate is flagged only when it is negative. Any non-negative rate is accepted
                // here.
                if (_aliqPis < decimal.Zero)
                {
                    Erros.Add("Campo Alíquota do PIS inválido.");
                }

                return _aliqPis;
            }
            set { _aliqPis = value; }
        }

        public virtual decimal VL_PIS
        {
            get
            {
                if (_vlPis < decimal.Zero)
                {
                    Erros.Add("Campo Valor do PIS inválido.");
                }

                return _vlPis;
            }
            set { _vlPis = value; }
        }

        public virtual String COD_CTA { get; set; }

        /// <summary>
        /// The terms are joined in the order shown, which sets the field order. NAT_BC_CRED is cast
        /// to int and formatted to two characters. Reading the four checked properties here adds
        /// their messages again on each call.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, 0, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes((int)NAT_BC_CRED, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS, 0, 2, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 8, 4, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true) +
                    Formatos.Delimitador).Trim();
        }
    }
}
