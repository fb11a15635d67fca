using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Closing record of block C. QTD_LIN_C holds the block's line count and should match the
    /// number of lines actually written.
    /// </summary>
    public interface IRegistroC990 : IRegistro
    {
        /// <summary>
        /// Quantidade total de linhas do Bloco C
        /// </summary>
        [Field(1)]
        int QTD_LIN_C { get; set; }
    }
}
