using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento
{
    /// <summary>
    /// The values of UnidadeMedidaMedicamento, found by their code.
    /// </summary>
    public static class UnidadesMedidaMedicamento
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<UnidadeMedidaMedicamento> Dados => new UnidadeMedidaMedicamento[]
        {
            new Caixa(), new Frasco()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static UnidadeMedidaMedicamento ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
