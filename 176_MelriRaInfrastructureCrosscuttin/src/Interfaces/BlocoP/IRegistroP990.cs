using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoP
{
    /// <summary>
    /// Closing record of block P. QTD_LIN_P counts every line the block writes, including this one.
    /// </summary>
    public interface IRegistroP990 : IRegistro
    {
        /// <summary>
        /// Quantidade total de linhas (registros) do Bloco P
        /// </summary>
        int QTD_LIN_P { get; set; }
    }
}
