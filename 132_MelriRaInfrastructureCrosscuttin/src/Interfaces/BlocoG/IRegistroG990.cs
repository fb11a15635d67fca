using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG
{
    /// <summary>
    /// Encerramento do Bloco G
    /// </summary>
    public interface IRegistroG990 : IRegistro
    {
        /// <summary>
        /// Quantidade de linhas do Bloco "G".
        /// </summary>
        [Ordem(2)]
        int QTD_LIN_G { get; set; }
    }
}
