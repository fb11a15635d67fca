/*
 * Maps SequenciaMovimentacao entities to SequenciaMovimentacaoDto, singly or as a collection, and
 * rebuilds entities from DTOs. A null entity becomes a SequenciaMovimentacaoDtoNull, and Morfar
 * maps that placeholder back to null. The single projection copies the plain fields and fills
 * Serie from whichever of two subtypes applies. It then lets EntityProjection add the shared
 * entity data. Morfar takes the company reference as a separate argument next to the DTO.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class SequenciaMovimentacaoProjection
    {
        public static SequenciaMovimentacaoDto ProjectedAsDto(this SequenciaMovimentacao sequenciaMovimentacao)
        {
            if (sequenciaMovimentacao.IsNull()) return new SequenciaMovimentacaoDtoNull();

            var dto = new SequenciaMovimentacaoDto
            {
                Ativo = sequenciaMovimentacao.Ativo,
                Contador = sequenciaMovimentacao.Contador,
                Descricao = sequenciaMovimentacao.Descricao.ToStringEmptyWhenNull(),
                Tipo = sequenciaMovimentacao.Tipo
            };

            sequenciaMovimentacao.ToDo<SequenciaMovimentacaoSerie>(nfe => dto.Serie = nfe.Serie.ToStringEmptyWhenNull());
            sequenciaMovimentacao.ToDo<SequenciaNFSe>(nfse => dto.Serie = nfse.Serie.ToStringEmptyWhenNull());

            // The cast back to SequenciaMovimentacaoDto throws if EntityProjection returns a
            // different type.
            return (SequenciaMovimentacaoDto) EntityProjection.ProjectedAsDto(dto, sequenciaMovimentacao);
        }

        public static IEnumerable<SequenciaMovimentacaoDto> ProjectedAsCollectionDto(this IEnumerable<SequenciaMovimentacao> promocoes)
        {
            var dtos = promocoes.ToListEmptyWhenNull();
            // Select is lazy, so each enumeration of the result projects the items again; an empty
            // list yields an empty sequence.
            return dtos.Any() ? dtos.Select(ProjectedAsDto) : new List<SequenciaMovimentacaoDtoNull>();
        }

        public static SequenciaMovimentacao Morfar(this SequenciaMovimentacaoDto sequenciaMovimentacaoDto, string empresaReferencia)
        {
            if (sequenciaMovimentacaoDto.Is<SequenciaMovimentacaoDtoNull>()) return null;

            return FluentFactory<SequenciaMovimentacaoFactory>.Init()
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarAtivo(sequenciaMovimentacaoDto.Ativo)
                .SetarVersao(sequenciaMovimentacaoDto.Versao)
                .SetarId(sequenciaMovimentacaoDto.Id)
                .SetarContador(sequenciaMovimentacaoDto.Contador)
                .SetarSerie(sequenciaMovimentacaoDto.Serie)
                .SetarTipoSequenciaMovimentacao(sequenciaMovimentacaoDto.Tipo)
                .Criar();
        }
    }
}
