/*
 * Models one D501 line and turns it into delimited text through Layout. It has no child records,
 * so the inherited Contador is used. The only validation is in the VL_ITEM getter, which logs to
 * the inherited Erros list each time the value is read.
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

    public class RegistroD501Default : Registro, IRegistroD501 {
        private Decimal _vlItem;

        #region Cabeçalho

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override String REG => "D501";

        #endregion


        #region Propriedades

        public virtual Int32 CST_PIS { get; set; }

        /// <summary>
        /// A negative value is stored as given and logged on every read; zero passes without a
        /// message.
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

        public virtual CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }

        public virtual Decimal? VL_BC_PIS { get; set; }

        public virtual Decimal? ALIQ_PIS { get; set; }

        public virtual Decimal? VL_PIS { get; set; }

        public virtual String COD_CTA { get; set; }

        #endregion


        #region QuebraDeLinha

        /// <summary>
        /// Fields are emitted in this order, so reordering the lines changes the column layout.
        /// CST_PIS and the Int32 value of NAT_BC_CRED use the alphanumeric formatter with
        /// Direcao.Esquerda and '0'. ALIQ_PIS is passed the extra arguments 8 and 4, and the
        /// trailing Formatos.Delimitador is appended before the result is trimmed.
        /// </summary>
        public override String Layout() {
            return (
                String.Empty +
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2, Direcao.Esquerda, '0') +
                Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM) +
                Formatos.FormatarAlfanumericoEfdContribuicoes((Int32)NAT_BC_CRED, 2, Direcao.Esquerda, '0') +
                Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS) +
                Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 8, 4) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_PIS) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60) +
                Formatos.Delimitador).Trim();
        }

        #endregion


    }
}
