using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA
{
    /// <summary>
    /// Registro A110: Complemento do documento - Informação complementar da nota fiscal
    /// </summary>
    public interface IRegistroA110 : IRegistro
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
