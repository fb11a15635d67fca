using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario
{
    /// <summary>
    /// The values of IndicadorIeDestinatario, found by their code.
    /// </summary>
    public static class IndicadoresIeDestinatario
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<IndicadorIeDestinatario> Dados => new IndicadorIeDestinatario[]
        {
            new ContribuinteIcms(), new ContribuinteIsentoIcms(), new NaoContribuinte()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static IndicadorIeDestinatario ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
