/*
 * Provides write access for PropriedadeRural by inheriting the generic RepositoryWrite and
 * exposing it through IPropriedadeRuralRepositoryWrite.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Infrastructure.Data.Core;


namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class PropriedadeRuralRepositoryWrite : RepositoryWrite<PropriedadeRural>, IPropriedadeRuralRepositoryWrite
    {
        /// <summary>
        /// Adds nothing; construction relies entirely on the base class's parameterless
        /// constructor.
        /// </summary>
        public PropriedadeRuralRepositoryWrite()
        {

        }
    }
}
