using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C990: Encerramento do bloco C.
    /// </summary>
    public interface IRegistroC990 : IRegistro
    {
        /// <summary>
        /// 02 - QTD_LIN_C N - - N Quantidade total de linhas do Bloco C.
        /// </summary>
        int QTD_LIN_C { get; set; }
    }
}
