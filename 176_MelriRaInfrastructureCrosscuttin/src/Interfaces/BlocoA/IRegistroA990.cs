using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA
{
    /// <summary>
    /// Registro A990: encerramento do Bloco A
    /// </summary>
    public interface IRegistroA990 : IRegistro
    {
        /// <summary>
        /// 02 - QTD_LIN_A N - - N Quantidade total de linhas do Bloco A.
        /// </summary>
        int QTD_LIN_A { get; set; }
    }
}
