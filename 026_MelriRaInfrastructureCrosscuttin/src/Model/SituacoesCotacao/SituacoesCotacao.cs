using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// The situations a quotation can be in, found by their code.
    /// </summary>
    public static class SituacoesCotacao
    {
        public static IEnumerable<SituacaoCotacao> Dados => new SituacaoCotacao[]
        {
            new EmElaboracao(), new Aberta(), new Apurada(), new Fechada(), new Cancelada()
        };

        /// <summary>
        /// A new instance of the situation with the code; null when no situation has it.
        /// </summary>
        public static SituacaoCotacao ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
