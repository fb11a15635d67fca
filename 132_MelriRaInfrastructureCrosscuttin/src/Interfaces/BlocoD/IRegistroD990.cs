using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    /// <summary>
    /// Encerramento do Bloco D. 
    /// Este registro deve ser gerado ao final do Bloco D.
    /// </summary>
    public interface IRegistroD990 : IRegistro
    {
        /// <summary>
        /// Quantidade total de linhas do Bloco D
        /// </summary>
        [Ordem(2)]
        int QTD_LIN_D { get; set; }
    }
}
