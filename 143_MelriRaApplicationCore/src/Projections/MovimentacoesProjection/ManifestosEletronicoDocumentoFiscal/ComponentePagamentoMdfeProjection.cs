/*
 * Maps payment components in both directions between the domain aggregate and
 * ComponentePagamentoMdfeDto. The single-item methods copy Descricao, Valor and Tipo. The
 * collection methods first pass the input through ToListEmptyWhenNull and return an empty sequence
 * when there is nothing to map. Otherwise they hand each element to the single-item method through
 * a lazy Select.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ComponentePagamentoMdfeProjection
    {
        public static ComponentePagamentoMdfeDto ProjectedAsDto(this Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.ComponentePagamentoMdfe obj)
        {
            return new ComponentePagamentoMdfeDto
            {
                Descricao = obj.Descricao.ToStringEmptyWhenNull(),
                Valor = obj.Valor,
                Tipo = obj.Tipo
            };
        }

        public static IEnumerable<ComponentePagamentoMdfeDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.ComponentePagamentoMdfe> objs)
        {
            List<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.ComponentePagamentoMdfe> objetos = objs.ToListEmptyWhenNull();

            if (!objetos.Any())
                return Enumerable.Empty<ComponentePagamentoMdfeDto>();

            // The Select is not materialised here, so each DTO is created only when the result is
            // enumerated and is created again on every further enumeration.
            return objetos.Select(obj => obj.ProjectedAsDto());
        }

        public static Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.ComponentePagamentoMdfe Morfar(this ComponentePagamentoMdfeDto dto)
        {
            // Descricao is passed on as it arrives from the DTO, without the ToStringEmptyWhenNull
            // step used in the other direction.
            return Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.ComponentePagamentoMdfe
                .Criar()
                .ComDescricao(dto.Descricao)
                .ComTipo(dto.Tipo)
                .ComValor(dto.Valor);
        }

        public static IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.ComponentePagamentoMdfe> MorfarCollection(this IEnumerable<ComponentePagamentoMdfeDto> dtos)
        {
            List<ComponentePagamentoMdfeDto> objetos = dtos.ToListEmptyWhenNull();

            if (!objetos.Any())
                return Enumerable.Empty<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.ComponentePagamentoMdfe>();

            return objetos.Select(dto => dto.Morfar());
        }
    }
}
