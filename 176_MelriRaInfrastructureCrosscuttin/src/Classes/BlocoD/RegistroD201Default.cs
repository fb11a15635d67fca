/*
 * Models one D201 line and writes it through Layout. It has no child records, so it keeps the
 * inherited Contador. VL_ITEM is the only field with a check, and that check runs when the getter
 * is read rather than when the value is set.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD {
    using NetFramework.File;
    using File;
    using Enum;
    using Enum.ArquivoTipo;
    using Interfaces.BlocoD;
    using Types;
    using System;
    using Functions;

    public class RegistroD201Default : Registro, IRegistroD201 {
        private Decimal _vlItem;

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override String REG => "D201";

        public virtual Int32 CST_PIS { get; set; }

        /// <summary>
        /// Negative values are kept and logged on each read; zero passes without a message.
        /// </summary>
        public virtual Decimal VL_ITEM {
            get {
                if (_vlItem < 0) {
                    Erros.Add("Valor total do item inválido.");
                }

                return _vlItem;
            }
            set { _vlItem = value; }
        }

        public virtual Decimal? VL_BC_PIS { get; set; }

        public virtual Decimal? ALIQ_PIS { get; set; }

        public virtual Decimal? VL_PIS { get; set; }

        public virtual String COD_CTA { get; set; }

        /// <summary>
        /// Columns are written in this order. CST_PIS goes through the alphanumeric formatter with
        /// Direcao.Esquerda and '0' rather than the numeric one, and ALIQ_PIS gets the extra
        /// arguments 8 and 4 that the other amounts do not.
        /// </summary>
        public override String Layout() {
            return (
                String.Empty +
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2, Direcao.Esquerda, '0') +
                Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS) +
                Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 8, 4) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_PIS) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60) +
                Formatos.Delimitador).Trim();
        }
    }
}
