/*
 * Converts Transferencia entities to TransferenciaDto objects and, through Morfar, builds entities
 * back from DTOs. Nested accounts, history and status are delegated to ContaProjection,
 * HistoricoProjection and SituacaoProjection, and base entity fields go through EntityProjection.
 * On the way out, missing input is represented by TransferenciaDtoNull. Morfar treats that same
 * type as nothing to build and returns null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Transferencias
{
    public static class TransferenciaProjection
    {
        public static TransferenciaDto ProjectedAsDto(this Transferencia transferencia)
        {
            // The filled DTO and the entity, cast to Entity, go through
            // EntityProjection.ProjectedAsDto, and the result is cast back to TransferenciaDto.
            // That call must return a TransferenciaDto instance, or the cast throws
            // InvalidCastException.
            return !HelperObject.IsNull(transferencia)
                ? (TransferenciaDto)EntityProjection.ProjectedAsDto(new TransferenciaDto()
                {
                    ContaOrigem = ContaProjection.ProjectedAsDto(transferencia.ContaOrigem),
                    ContaDestino = ContaProjection.ProjectedAsDto(transferencia.ContaDestino),
                    Descricao = transferencia.Descricao.ToStringEmptyWhenNull(),
                    Documento = transferencia.Documento.ToStringEmptyWhenNull(),
                    Observacao = transferencia.Observacao.ToStringEmptyWhenNull(),
                    Valor = transferencia.Valor,
                    DataHoraCompetencia = transferencia.DataHoraCompetencia,
                    Historicos = HistoricoProjection.ProjectedAsCollectionDto(transferencia.Historicos),
                    Situacao = SituacaoProjection.ProjectedAsDto(transferencia.Situacao),
                }, (Entity)transferencia)
                : (TransferenciaDto)new TransferenciaDtoNull();
        }

        public static IEnumerable<TransferenciaDto> ProjectedAsCollectionDto(this IEnumerable<Transferencia> transferencias)
        {
            var resultado = transferencias.ToListEmptyWhenNull();

            // The fallback is an empty List<TransferenciaDtoNull>, which is accepted as
            // IEnumerable<TransferenciaDto> through covariance. It holds no elements, so callers
            // see an empty sequence.
            return resultado.Any()
                ? resultado.Select(ProjectedAsDto)
                : new List<TransferenciaDtoNull>();
        }

        public static Transferencia Morfar(this TransferenciaDto transferenciaDto, string empresaReferencia)
        {
            // Only the TransferenciaDtoNull type is tested before the factory chain runs, and the
            // chain ends with Criar. The company reference comes from the caller, not the DTO.
            // EmpresaDestino must be non-null because its Id is read directly. Historicos and
            // Situacao are not passed to the factory.
            return !HelperObject.Is<TransferenciaDtoNull>(transferenciaDto)
                ? FluentFactory<TransferenciaFactory>.Init()
                        .SetarId(transferenciaDto.Id)
                        .SetarAtivo(transferenciaDto.Ativo)
                        .SetarVersao(transferenciaDto.Versao)
                        .SetarEmpresaReferencia(empresaReferencia)
                        .SetarEmpresaDestinoReferencia(transferenciaDto.EmpresaDestino.Id)
                        .SetarContaOrigem(ContaProjection.Morfar(transferenciaDto.ContaOrigem))
                        .SetarContaDestino(ContaProjection.Morfar(transferenciaDto.ContaDestino))
                        .SetarDescricao(transferenciaDto.Descricao.ToStringEmptyWhenNull())
                        .SetarDocumento(transferenciaDto.Documento.ToStringEmptyWhenNull())
                        .SetarObservacao(transferenciaDto.Observacao.ToStringEmptyWhenNull())
                        .SetarDataHoraCompetencia(transferenciaDto.DataHoraCompetencia)
                        .SetarValor(transferenciaDto.Valor)
                        .Criar()
                : null;
        }
    }
}
