using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    /// <summary>
    /// Composition and loss record for one component. It has no field validation, so an empty code
    /// or zero quantities are written without any error.
    /// </summary>
    public class Registro0210Default : Registro, IRegistro0210
    {
        #region Propriedades

        /// <summary>
        ///     Ocorrencia do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        /// <summary>
        ///     Identificação do Registro Bloco
        /// </summary>
        public override string REG => "0210";

        /// <summary>
        ///     Código do item que compõe a mercadoria
        /// </summary>
        public string COD_ITEM_COMP { get; set; }

        /// <summary>
        ///     Quantidade do item
        /// </summary>
        public decimal QTD_COMP { get; set; }

        /// <summary>
        ///     Perda do processo produtivo
        /// </summary>
        public decimal PERDA { get; set; }

        /// <summary>
        ///     Layout
        /// </summary>
        public override string Layout()
        {
            // Width 0 is passed for both numbers, unlike the fixed widths of the other records.
            // QTD_COMP keeps 6 decimals and PERDA keeps 4.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4) + COD_ITEM_COMP.FormatarAlfanumericoSpedFiscal(60)
                   + QTD_COMP.FormatarNumericoSpedFiscal(0, 6) + PERDA.FormatarNumericoSpedFiscal(0, 4) + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
