using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado
{
    /// <summary>
    /// The values of UsoProlongado, found by their code.
    /// </summary>
    public static class TiposUsoProlongado
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<UsoProlongado> Dados => new UsoProlongado[]
        {
            new Sim(), new Nao(), new Nulo()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static UsoProlongado ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
