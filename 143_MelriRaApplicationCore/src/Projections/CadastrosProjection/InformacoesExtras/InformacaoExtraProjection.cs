/*
 * Maps InformacaoExtra entities to InformacaoExtraDto objects and back through a fluent factory. A
 * null entity yields an InformacaoExtraDtoNull marker, and Morfar answers that marker with null.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesExtras;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.InformacoesExtras
{
    public static class InformacaoExtraProjection
    {
        public static InformacaoExtraDto ProjectedAsDto(this InformacaoExtra informacaoExtra)
        {
            // The DTO's own fields are filled first, then the chained
            // ProjectedAsDto(informacaoExtra) call runs on it, and its result is cast back to
            // InformacaoExtraDto so both branches of the conditional share a type.
            return HelperObject.IsNull(informacaoExtra) ? 
                new InformacaoExtraDtoNull() : 
                (InformacaoExtraDto)
                    new InformacaoExtraDto
                    {
                        Codigo = informacaoExtra.Codigo,
                        Descricao = informacaoExtra.Descricao.ToStringEmptyWhenNull(),
                        Informacao = informacaoExtra.Informacao
                    }.ProjectedAsDto(informacaoExtra);
        }

        public static IEnumerable<InformacaoExtraDto> ProjectedAsCollectionDto(this IEnumerable<InformacaoExtra> informacoesExtras)
        {
            // One list copy backs a lazy Select, so the DTOs are rebuilt on each enumeration; an
            // empty input returns an empty marker-typed list.
            List<InformacaoExtra> _informacoesExtras = informacoesExtras.ToListEmptyWhenNull();
            if (_informacoesExtras.Any())
                return _informacoesExtras.Select(informacaoExtra => informacaoExtra.ProjectedAsDto());

            return new List<InformacaoExtraDtoNull>();
        }

        public static InformacaoExtra Morfar(this InformacaoExtraDto informacaoExtraDto)
        {
            if (!HelperObject.Is<InformacaoExtraDtoNull>(informacaoExtraDto))
            {
                // Id, Ativo and Versao are set alongside the initializer's fields, so the rebuilt
                // entity carries the same values the DTO held.
                return FluentFactory<InformacaoExtraFactory>
                    .Init()
                    .SetarId(informacaoExtraDto.Id)
                    .SetarAtivo(informacaoExtraDto.Ativo)
                    .SetarVersao(informacaoExtraDto.Versao)
                    .SetarCodigo(informacaoExtraDto.Codigo)
                    .SetarDescricao(informacaoExtraDto.Descricao)
                    .SetarInformacao(informacaoExtraDto.Informacao)
                    .Criar();
            }

            return null;
        }
    }
}
