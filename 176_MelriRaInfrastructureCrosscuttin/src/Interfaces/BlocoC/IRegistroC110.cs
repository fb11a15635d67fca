using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C110: Informação complementar da nota fiscal (código 01, 1B, 04 e 55)
    /// </summary>
    public interface IRegistroC110 : IRegistro
    {
        /// <summary>
        /// 02 - COD_INF C - N Código da informação complementar do documento fiscal (tabela
        /// 4.3.1)
        /// </summary>
        string COD_INF { get; set; }

        /// <summary>
        /// 03 - TXT_COMPL C - N Descrição complementar do código de observação.
        /// </summary>
        string TXT_COMPL { get; set; }
    }
}
