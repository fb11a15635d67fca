using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro
{
    /// <summary>
    /// The values of IndicadorProducaoPropriaTerceiro, found by their code.
    /// </summary>
    public static class IndicadoresProducaoPropriaTerceiro
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<IndicadorProducaoPropriaTerceiro> Dados => new IndicadorProducaoPropriaTerceiro[]
        {
            new ProducaoPropria(), new Terceiro()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static IndicadorProducaoPropriaTerceiro ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
