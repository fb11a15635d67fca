using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// The situations a movement can be in, found by their code.
    /// </summary>
    public static class SituacoesMovimentacao
    {
        public static IEnumerable<SituacaoMovimentacao> Dados => new SituacaoMovimentacao[]
        {
            new Pendente()
        };

        /// <summary>
        /// A new instance of the situation with the code; null when no situation has it.
        /// </summary>
        public static SituacaoMovimentacao ObterPorCodigo(this int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
