/*
 * Maps StatusDocumentoAuxiliarOrdemServico between its domain and DTO forms, and maps its status
 * types to DTOs. Going from domain to DTO, a null source becomes a null-object DTO and null
 * strings become empty ones. Going from DTO to domain, a status is either rebuilt from its type
 * code or, for a null-object DTO, started afresh as Pendente.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System.Linq;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class StatusDocumentoAuxiliarOrdemServicoProjection
    {
        public static StatusDocumentoAuxiliarOrdemServicoDto ProjectedAsDto(this StatusDocumentoAuxiliarOrdemServico status)
            => status.IsNull()
        ? new StatusDocumentoAuxiliarOrdemServicoDtoNull()
        : new StatusDocumentoAuxiliarOrdemServicoDto
        {
            TipoStatusDocumentoAuxiliarOrdemServico = status.Status.ProjectedAsDto(),
            Observacao = status.Observacao.ToStringEmptyWhenNull(),
            DataHora = status.DataHora,
            Usuario = status.Usuario.ToStringEmptyWhenNull()
        };

        /// <summary>
        /// A null-object DTO produces a new Pendente status with an empty Observacao, the local
        /// DateTime.Now and nomeUsuario. Otherwise the status type is looked up by code, and the
        /// observation, time and user are copied from the DTO; in that branch nomeUsuario is not
        /// used.
        /// </summary>
        public static StatusDocumentoAuxiliarOrdemServico Morfar(this StatusDocumentoAuxiliarOrdemServicoDto dto, string nomeUsuario)
            => (dto.Is<StatusDocumentoAuxiliarOrdemServicoDtoNull>()
        ? StatusDocumentoAuxiliarOrdemServico
        .Criar()
        .ComObservacao(string.Empty)
        .ComStatus(new Pendente())
        .ComDataHora(DateTime.Now)
        .ComUsuario(nomeUsuario)
        .Build()
        : StatusDocumentoAuxiliarOrdemServico
        .Criar()
        .ComStatus(StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(dto.TipoStatusDocumentoAuxiliarOrdemServico.Codigo))
        .ComObservacao(dto.Observacao)
        .ComDataHora(dto.DataHora)
        .ComUsuario(dto.Usuario)
        .Build());
    }

    public static class TipoStatusDocumentoAuxiliarOrdemServicoProjection
    {
        /// <summary>
        /// tipoStatus is read without a null check, so callers must pass a non-null value. Codigo
        /// is copied unchanged.
        /// </summary>
        public static TipoStatusDocumentoAuxiliarOrdemServicoDto ProjectedAsDto(this TipoStatusDocumentoAuxiliarOrdemServico tipoStatus)
            => new TipoStatusDocumentoAuxiliarOrdemServicoDto
            {
                Codigo = tipoStatus.Codigo,
                Descricao = tipoStatus.Descricao.ToStringEmptyWhenNull(),
                Cor = tipoStatus.Cor.ToStringEmptyWhenNull()
            };

        public static IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto> ProjectedAsCollectionDto(this IEnumerable<TipoStatusDocumentoAuxiliarOrdemServico> tiposStatusDocumentoAuxiliarOrdemServico)
        {
            var listTiposStatusDocumentoAuxiliarOrdemServico = tiposStatusDocumentoAuxiliarOrdemServico.ToListEmptyWhenNull();

            // Null and empty inputs both give an empty list. Otherwise Select projects lazily, so
            // each item is converted only when the result is enumerated.
            return listTiposStatusDocumentoAuxiliarOrdemServico.Any()
                ? listTiposStatusDocumentoAuxiliarOrdemServico.Select(ProjectedAsDto)
                : new List<TipoStatusDocumentoAuxiliarOrdemServicoDtoNull>();
        }
    }
}
