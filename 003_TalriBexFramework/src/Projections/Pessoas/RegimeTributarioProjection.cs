/*
 * Creates the domain RegimeTributario for a TipoRegimeTributario by handing the factory the enum's
 * underlying integer. Renumbering the enum members therefore changes which regime gets built.
 */
using TalriBex.Framework.Models.Enums.Pessoa;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class RegimeTributarioProjection
    {
        public static RegimeTributario RetornaRegimeTributario(this TipoRegimeTributario regimeTributario)
        {
            return FluentFactory<RegimeTributarioFactory>.Init()
                                                         .Criar((int)regimeTributario);
        }
    }
}
