using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// The values of UnidadeFarmacotecnica, found by their code.
    /// </summary>
    public static class UnidadesFarmacotecnicas
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<UnidadeFarmacotecnica> Dados => new UnidadeFarmacotecnica[]
        {
            new Ampola(), new Capsula(), new Cartela(), new Comprimido(), new Dose(), new Mililitro(),
            new Refil(), new Tira()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static UnidadeFarmacotecnica ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
