using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// Written last in block E. QTD_LIN_E counts every line of the block, including E001 and this
    /// record.
    /// </summary>
    public interface IRegistroE990 : IRegistro
    {
        /// <summary>
        /// Quantidade total de linhas do Bloco E
        /// </summary>
        [Ordem(2)]
        int QTD_LIN_E { get; set; }
    }
}
