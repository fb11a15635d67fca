/*
 * Holds the fields of one D105 line and turns them into a single delimited text line through
 * Layout. Values are assigned freely through the properties. The only check sits in the VL_ITEM
 * getter, which appends to the inherited Erros list when the value is read. That means the message
 * shows up when Layout runs, not when the value is assigned. Ocorrencia and REG give the shared
 * Registro base the record code and its optional status.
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

    public class RegistroD105Default : Registro, IRegistroD105 {
        private Decimal _vlItem;

        #region Cabeçalho

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override string REG => "D105";

        #endregion


        #region Propriedades

        public virtual NaturezaFrete IND_NAT_FRT { get; set; }

        /// <summary>
        /// A negative amount is kept as set and only logged. Zero passes, so 0 adds no message,
        /// while -1 adds one entry every time the getter is read.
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

        public virtual Int32 CST_COFINS { get; set; }

        public virtual CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }

        public virtual Decimal? VL_BC_COFINS { get; set; }

        public virtual Decimal? ALIQ_COFINS { get; set; }

        public virtual Decimal? VL_COFINS { get; set; }

        public virtual String COD_CTA { get; set; }

        #endregion


        #region QuebraDeLinha

        /// <summary>
        /// Fields are joined in exactly this order, so moving a line moves that column in the
        /// output. Enum fields are cast to Int32, so their numeric values are written. The result
        /// is trimmed after the trailing Formatos.Delimitador is appended.
        /// </summary>
        public override String Layout() {
            return (
                String.Empty +
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                Formatos.FormatarNumericoEfdContribuicoes((Int32)IND_NAT_FRT, 1) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2, Direcao.Esquerda, '0') +
                Formatos.FormatarAlfanumericoEfdContribuicoes((Int32)NAT_BC_CRED, 2, Direcao.Esquerda, '0') +
                Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS) +
                Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 8, 4) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60) +
                Formatos.Delimitador).Trim();
        }

        #endregion

    }
}
