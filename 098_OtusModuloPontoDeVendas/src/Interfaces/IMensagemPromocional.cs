using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// A promotional message printed with a sale. Indice sets its priority when printed through
    /// TEF, Linhas holds the raw lines, and TextoFormatado holds the same content already wrapped
    /// and aligned with TEF markup tags.
    /// </summary>
    public interface IMensagemPromocional
    {
        /// <summary>
        /// Abstração do índice para figuração da prioridade da mensagem na impressão tef.
        /// </summary>
        /// <value>Índice da prioridade da mensagem do TEF.</value>
        int Indice { get; }

        /// <summary>
        /// Linhas da mensagem promocional.
        /// </summary>
        IEnumerable<string> Linhas { get; }

        /// <summary>
        /// Abstração do texto promocional formatado e alinhado para ser impresso no Tef, contendo a quebra de linhas e a formatação proíbida de impressão em tags específicas.
        /// </summary>
        /// <value>Texto promocional formatado e alinhado para ser impresso no Tef, contendo a quebra de linhas e a formatação proíbida de impressão em tags específicas.</value>
        /// <returns>Texto promocional formatado e alinhado para ser impresso no Tef, contendo a quebra de linhas e a formatação proíbida de impressão em tags específicas.</returns>
        string TextoFormatado { get; }
    }
}
