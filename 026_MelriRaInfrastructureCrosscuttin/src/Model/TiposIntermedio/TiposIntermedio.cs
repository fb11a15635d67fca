using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio
{
    /// <summary>
    /// The values of TipoIntermedio, found by their code.
    /// </summary>
    public static class TiposIntermedio
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<TipoIntermedio> Dados => new TipoIntermedio[]
        {
            new ImportacaoPorContaPropria(), new ImportacaoPorContaEOrdem(),
            new ImportacaoPorEncomenda()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static TipoIntermedio ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
