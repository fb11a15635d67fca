/*
 * Holds the COFINS credit fields of one C505 record and produces its delimited line through
 * Layout. The setters store values without checks. The getters for the item value, base, rate and
 * COFINS amount add a message to the inherited Erros collection only when the value is negative.
 * Zero, including the default for fields never set, passes. Layout formats the fields in a fixed
 * order with Formatos, writes the NAT_BC_CRED enum as an integer, adds Formatos.Delimitador and
 * trims the line.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC505Default : Registro, IRegistroC505
    {
        /// <summary>
        /// All four backing decimals default to zero, and their getters accept zero, so unset
        /// values raise no error.
        /// </summary>
        private decimal _vlItem;
        private decimal _vlBcCofins;
        private decimal _aliqCofins;
        private decimal _vlCofins;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "C505";

        public virtual int CST_COFINS { get; set; }

        public virtual decimal VL_ITEM
        {
            get
            {
                // A negative item value adds the message. Zero and positive values pass, and the
                // stored value is returned either way.
                if (_vlItem < decimal.Zero)
                {
                    Erros.Add("Valor total do item inválido.");
                }

                return _vlItem;
            }

            set { _vlItem = value; }
        }

        /// <summary>
        /// NAT_BC_CRED is an unchecked enum. Layout writes its numeric value.
        /// </summary>
        public virtual Types.CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }

        public virtual decimal VL_BC_COFINS
        {
            get
            {
                // Only a negative base is reported. For example, -10 adds the message and 0 does
                // not.
                if (_vlBcCofins < decimal.Zero)
                {
                    Erros.Add("Campo Valor da base de cálculo do COFINS inválido.");
                }

                return _vlBcCofins;
            }
            set { _vlBcCofins = value; }
        }

        public virtual decimal ALIQ_COFINS
        {
            get
            {
                // The rate is rejected only below zero. For example, a rate of 0 is written
                // without any message.
                if (_aliqCofins < decimal.Zero)
                {
                    Erros.Add("Campo Alíquota do COFINS inválido.");
                }

                return _aliqCofins;
            }
            set { _aliqCofins = value; }
        }

        public virtual decimal VL_COFINS
        {
            get
            {
                if (_vlCofins < decimal.Zero)
                {
                    Erros.Add("Campo Valor do COFINS inválido.");
                }

                return _vlCofins;
            }
            set { _vlCofins = value; }
        }

        public virtual string COD_CTA { get; set; }

        /// <summary>
        /// The order of the terms fixes the field order of the output line. Each call reads the
        /// checked properties again, so calling Layout twice on a record with a negative value adds
        /// the same message twice.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, 0, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes((int)NAT_BC_CRED, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, 0, 2, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 8, 4, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, 0, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true) +
                    Formatos.Delimitador).Trim();
        }
    }
}
