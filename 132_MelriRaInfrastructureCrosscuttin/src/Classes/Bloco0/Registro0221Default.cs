using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    /// <summary>
    /// Component item record, conditional. It has no validation, so empty values are written as
    /// they are.
    /// </summary>
    public class Registro0221Default : Registro, IRegistro0221
    {
        #region Propriedades

        /// <summary>
        ///     Ocorrencia do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        /// <summary>
        ///     Identificação do Registro Bloco
        /// </summary>
        public override string REG => "0221";

        /// <summary>
        ///     Indicacao do Item Atomico
        /// </summary>
        public string COD_ITEM_ATOMICO { get; set; }

        /// <summary>
        ///     Quantidade do Item Atomico
        /// </summary>
        public decimal QTD_CONTIDA { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        ///     Layout
        /// </summary>
        public override string Layout()
        {
            // QTD_CONTIDA is written with width 15 and 6 decimals. The trailing delimiter is added
            // before Trim, so only outer spaces are removed.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4) + COD_ITEM_ATOMICO.FormatarAlfanumericoSpedFiscal(60) + QTD_CONTIDA.FormatarNumericoSpedFiscal(15, 6) + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
