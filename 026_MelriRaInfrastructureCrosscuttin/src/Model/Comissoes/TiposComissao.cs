using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.Comissoes
{
    /// <summary>
    /// The values of TipoComissao, found by their code.
    /// </summary>
    public static class TiposComissao
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<TipoComissao> Dados => new TipoComissao[]
        {
            new TotalVenda(), new ParcelaRecebida()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static TipoComissao ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
