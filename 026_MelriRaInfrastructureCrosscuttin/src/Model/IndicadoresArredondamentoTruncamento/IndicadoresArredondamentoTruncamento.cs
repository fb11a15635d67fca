using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento
{
    /// <summary>
    /// The values of IndicadorArredondamentoTruncamento, found by their code.
    /// </summary>
    public static class IndicadoresArredondamentoTruncamento
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<IndicadorArredondamentoTruncamento> Dados => new IndicadorArredondamentoTruncamento[]
        {
            new Arredondamento(), new Truncamento()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static IndicadorArredondamentoTruncamento ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
