/*
 * Builds the checked text for a state tax rule. When an ECF tax setting is present, it uses that
 * setting's percentage and tax code. Otherwise it uses the non-contributor values from the
 * per-state entries.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafTributacaoEstadualLayout : ChavePafLayout<TributacaoEstadual>
    {
        public ChavePafTributacaoEstadualLayout(TributacaoEstadual tributacaoEstadual)
            : base(tributacaoEstadual)
        {
        }

        public ChavePafTributacaoEstadualLayout()
        {
        }

        public override string Layout
        {
            get
            {
                if (!HelperObject.IsNull(Entity.TributacaoEcf))
                {
                    // The two values are joined with no separator, so a percentage of 18 and a
                    // code of "T" give "18T".
                    return string.Concat(Entity.TributacaoEcf.Percentual, Entity.TributacaoEcf.Tributacao);
                }
                else
                {
                    // Entries with a null NaoContribuinte are skipped, and the rest are joined in
                    // list order. If no entry qualifies, the result is an empty string.
                    return string.Concat(Entity
                        .UfsTributacao
                        .Where(x => HelperObject.IsNotNull(x.NaoContribuinte))
                        .Select(x => x.NaoContribuinte.ToString()));
                }
            }
        }
    }
}
