using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K215: ITENS PRODUZIDOS - OUTROS ITENS
    /// </summary>
    public class RegistroK215Default : Registro, IRegistroK215
    {
        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                // This literal is the first field of every line this record writes.
                return "K215";
            }
        }

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                // Recurring occurrence, so a file may carry many K215 lines.
                return TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Código do item no campo 02 dos registros 0200, 0210, 0220, 0221, 0500, 0540 ou K200
        /// </summary>
        public string COD_ITEM_DES { get; set; }

        /// <summary>
        /// Quantidade de itens
        /// </summary>
        public decimal QTD_DES { get; set; }

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // Fields are emitted in this order to form the pipe-delimited line. A closing
            // delimiter is appended, and the whole string is then trimmed. Keep the order fixed,
            // because the position of each field is its meaning in the file.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + COD_ITEM_DES.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD_DES.FormatarNumericoSpedFiscal(0, 6, true)
                + Formatos.Delimitador)
                .Trim();
        }
    }
}
