using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF
{
    /// <summary>
    /// Closing record of block F. QTD_LIN_F counts every line the block writes, this one included.
    /// </summary>
    public interface IRegistroF990 : IRegistro
    {
        /// <summary>
        /// Quantidade total de linhas (registros) do Bloco F
        /// </summary>
        int QTD_LIN_F { get; set; }
    }
}
