/*
 * Maps Profissao entities to ProfissaoDto and back. Only Descricao is set directly before
 * EntityProjection.ProjectedAsDto receives the DTO and the entity. A ProfissaoDtoNull stands for
 * an entity reported as null, and Morfar turns it back into null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Profissoes;
using MelriRa.Domain.Main.Aggregates;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class ProfissaoProjection
    {
        public static ProfissaoDto ProjectedAsDto(this Profissao profissao)
        {
            return profissao.IsNull() ? (ProfissaoDto)new ProfissaoDtoNull() : (ProfissaoDto)EntityProjection.ProjectedAsDto(new ProfissaoDto { Descricao = profissao.Descricao.ToStringEmptyWhenNull() }, profissao);
        }

        public static IEnumerable<ProfissaoDto> ProjectedAsCollectionDto(this IEnumerable<Profissao> profissoes)
        {
            var profissoesList = profissoes.ToListEmptyWhenNull();
            // The list is built once, and each enumeration of the Select projects new DTOs. An
            // empty source gives an empty List<ProfissaoDtoNull>.
            return profissoesList.Any() ? profissoesList.Select(ProjectedAsDto) : new List<ProfissaoDtoNull>();
        }

        public static Profissao Morfar(this ProfissaoDto profissaoDto)
        {
            // The chain sets Id, Ativo, Versao and Descricao, the same four values the Linha and
            // Marca projections set, only in a different order.
            if (!profissaoDto.Is<ProfissaoDtoNull>()) return FluentFactory<ProfissaoFactory>.Init().SetarId(profissaoDto.Id).SetarAtivo(profissaoDto.Ativo).SetarVersao(profissaoDto.Versao).SetarDescricao(profissaoDto.Descricao).Criar();
            return null;
        }
    }
}
