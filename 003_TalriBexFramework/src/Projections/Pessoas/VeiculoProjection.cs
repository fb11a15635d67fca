/*
 * Converts model vehicles, one at a time or as a collection, into domain Veiculo objects through
 * VeiculoFactory. The state comes from the vehicle's own abbreviation when it has one, and
 * otherwise from the selected company's IBGE code.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class VeiculoProjection
    {
        public static IEnumerable<Veiculo> MorfarCollection(this IEnumerable<Models.Cadastros.Pessoas.Objects.Veiculo> veiculos)
        {
            // Any() walks the source once, and Select is lazy, so each later enumeration runs
            // Morfar again. A VeiculoNull element appears as a null item in the result.
            return
                veiculos.Any()
                    ? veiculos.Select(x => x.Morfar())
                    : Enumerable.Empty<Veiculo>();
        }

        public static Veiculo Morfar(this Models.Cadastros.Pessoas.Objects.Veiculo veiculo)
        {
            // The rodado type and the carroceria type are always set to Outros and NaoAplicavel,
            // whatever the source holds.
            return veiculo.Is<Models.Cadastros.Pessoas.Objects.VeiculoNull>().IsFalse()
                ? FluentFactory<VeiculoFactory>
                    .Init()
                    .SetarPlaca(veiculo.Placa)
                    .SetarAntt(veiculo.Antt)
                    .SetarUF(
                        veiculo.Uf.IsNotNullOrEmpty()
                            ? UFValueObjectService.ObterPorSigla(veiculo.Uf)
                            : UFValueObjectService.ObterPorCodigoIbge(
                                InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada))
                    .SetarTipoRodado(TipoRodado.Outros)
                    .SetarTipoCarroceria(TipoCarroceria.NaoAplicavel)
                    .Criar()
                : null;
        }
    }
}
