using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// Closing record of block D. QTD_LIN_D has to equal the number of lines the block writes,
    /// counting this closing line too.
    /// </summary>
    public interface IRegistroD990 : IRegistro
    {
        /// <summary>
        /// Quantidade total de linhas (registros) do Bloco D
        /// </summary>
        int QTD_LIN_D { get; set; }
    }
}
