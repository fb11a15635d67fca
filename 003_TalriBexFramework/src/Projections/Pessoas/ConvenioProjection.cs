/*
 * Projects the framework's agreement model into the domain Convenio, carrying over only its
 * discount percentage.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
namespace TalriBex.Framework.Projections.Pessoas
{
    public static class ConvenioProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Convenio Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Convenio convenio, bool tipoConvenio)
        {
            // Null is returned when Is<ConvenioNull>() holds or when tipoConvenio is false, so the
            // caller's flag alone can suppress an existing agreement.
            return !convenio.Is<ConvenioNull>() && tipoConvenio
                ? MelriRa.Infrastructure.Crosscutting.FluentFactory<ConvenioFactory>.Init()
                                                                                          .SetarPercentualDesconto(convenio.PercentualDesconto)
                                                                                          .Criar()
                : null;
        }
    }
}
