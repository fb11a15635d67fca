using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente
{
    public static class TiposAmbiente
    {
        public const int Producao = 1;
        public const int Homologacao = 2;

        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IReadOnlyCollection<TipoAmbiente> Dados => new List<TipoAmbiente>
        {
            new AmbienteProducao(),
            new AmbienteHomologacao()
        };
    }
}
