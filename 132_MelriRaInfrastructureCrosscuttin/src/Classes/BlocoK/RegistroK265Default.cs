/*
 * Holds one optional K265 row with no child rows, and Layout writes it as one delimited line: the
 * fixed code "K265", then the item code, the consumed quantity and the returned quantity.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K265: INSUMOS CONSUMIDOS
    /// </summary>
    public class RegistroK265Default : Registro, IRegistroK265
    {
        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                return "K265";
            }
        }

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Formatted with a width of 60 in Layout.
        /// </summary>
        public string COD_ITEM { get; set; }
        
        /// <summary>
        /// Written before QTD_RET, so the two quantities must not be swapped.
        /// </summary>
        public decimal QTD_CONS { get; set; }

        public decimal QTD_RET { get; set; }


        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // The concatenation order sets the column order of the output, and Trim strips
            // surrounding whitespace from the finished line.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD_CONS.FormatarNumericoSpedFiscal(0, 6, true)
                + QTD_RET.FormatarNumericoSpedFiscal(0, 6, true)
                + Formatos.Delimitador)
                .Trim();
        }
    }
}
