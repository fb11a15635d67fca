using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH
{
    /// <summary>
    /// Encerramento do Bloco H.
    /// </summary>
    public interface IRegistroH990 : IRegistro
    {
        /// <summary>
        /// Quantidade de linhas do Bloco "H".
        /// </summary>
        [Ordem(2)]
        int QTD_LIN_H { get; set; }
    }
}
