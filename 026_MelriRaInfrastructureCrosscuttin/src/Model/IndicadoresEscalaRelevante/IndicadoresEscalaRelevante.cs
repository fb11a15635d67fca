using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante
{
    /// <summary>
    /// The values of IndicadorEscalaRelevante, found by their code.
    /// </summary>
    public static class IndicadoresEscalaRelevante
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<IndicadorEscalaRelevante> Dados => new IndicadorEscalaRelevante[]
        {
            new NaoAplicavel(), new ProduzidoEscalaRelevante(), new ProduzidoEscalaNaoRelevante()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static IndicadorEscalaRelevante ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);

        /// <summary>
        /// The indicator an item takes when none was given: not applicable.
        /// </summary>
        public static IndicadorEscalaRelevante Padrao => new NaoAplicavel();
    }
}
