using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// Closing record of block M. QTD_LIN_M counts every line the block writes, this one included.
    /// </summary>
    public interface IRegistroM990 : IRegistro
    {
        /// <summary>
        /// Quantidade total de linhas (registros) do Bloco M
        /// </summary>
        int QTD_LIN_M { get; set; }
    }
}
