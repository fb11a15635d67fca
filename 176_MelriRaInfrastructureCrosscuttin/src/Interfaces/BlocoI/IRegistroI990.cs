using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoI
{
    /// <summary>
    /// Closing record of block I. QTD_LIN_I counts every line the block writes, including this one.
    /// </summary>
    public interface IRegistroI990 : IRegistro
    {
        /// <summary>
        /// Quantidade total de linhas (registros) do Bloco I
        /// </summary>
        int QTD_LIN_I { get; set; }
    }
}
