/*
 * Projects a framework Tecnico into a domain Tecnico built by the shared ColaboradorFactory. Null
 * is returned when the Is<TecnicoNull>() check succeeds or the caller's tipoTecnico flag is false.
 */
using System;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class TecnicoProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores.Tecnico Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Tecnico tecnico, bool tipoTecnico)
        {
            if (!tecnico.Is<TecnicoNull>())
            {
                if (tipoTecnico)
                {
                    // Criar<Tecnico> picks the collaborator subtype. Percentage and region are
                    // copied, and the commission type goes through TipoDeComissaoProjection. The
                    // base-calculation enum crosses models by name: GetNameEnum gives the member
                    // name and StringToEnum parses it into BaseCalculoComissao. The conversion
                    // therefore relies on both enums using the same member names.
                    return FluentFactory<ColaboradorFactory>.Init()
                        .SetarPercentualComissao(tecnico.PercentualComissao)
                        .SetarRegiaoAtuacao(tecnico.RegiaoAtuacao)
                        .SetarTipoDeComissao(TipoDeComissaoProjection.Morfar(tecnico.TipoComissao))
                        .SetarBaseCalculoComissao(
                            tecnico.TipoBaseCalculoComissao.GetNameEnum().StringToEnum<MelriRa.Infrastructure.Crosscutting.Enum.BaseCalculoComissao>())
                       .Criar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores.Tecnico>();
                }
            }

            return null;
        }
    }
}
