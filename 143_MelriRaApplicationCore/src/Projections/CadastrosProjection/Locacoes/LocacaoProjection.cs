/*
 * Converts rental records between Locacao and LocacaoDto. ProjectedAsDto copies the rental's
 * dates, prices, totals and references and turns null strings into empty ones. It projects status
 * and history through the sibling projections, then hands the DTO and the entity to
 * EntityProjection.ProjectedAsDto. Morfar rebuilds the entity through the Locacao factory and
 * takes the company reference from the caller instead of from the DTO.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Locacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Locacoes
{
    public static class LocacaoProjection
    {
        public static LocacaoDto ProjectedAsDto(this Locacao locacao)
        {
            if (HelperObject.IsNull(locacao))
                return new LocacaoDtoNull();

            // EntityProjection.ProjectedAsDto receives both the filled DTO and the entity, and its
            // result is cast back to LocacaoDto, so that result must be a LocacaoDto or the cast
            // throws.
            return (locacao.IsNull() ? (LocacaoDto)new LocacaoDtoNull() : (LocacaoDto)EntityProjection.ProjectedAsDto(new LocacaoDto
            {
                DataInicialLocacao = locacao.DataInicialLocacao,
                DataFinalLocacao = locacao.DataFinalLocacao,
                Observacao = locacao.Observacao,
                SituacaoLocacao = locacao.SituacaoLocacao.ProjectedAsDto(),
                DavOsGerado = locacao.DavOsGerado,
                DavOsReferencia = locacao.DavOsReferencia.ToStringEmptyWhenNull(),
                Usuario = locacao.Usuario.ToStringEmptyWhenNull(),
                HistoricoLocacao = locacao.Historicos.ProjectedAsCollectionDto(),
                ObjetoReferencia = locacao.ObjetoReferencia.ToStringEmptyWhenNull(),
                PrecoUnitario = locacao.PrecoUnitario,
                TotalPrePagamento =  locacao.TotalPrePagamento,
                TotalDescontoJaAplicado = locacao.TotalDescontoJaAplicado,
                NumeroLocacao = locacao.NumeroLocacao
            }, locacao));
        }

        public static IEnumerable<LocacaoDto> ProjectedAsCollectionDto(this IEnumerable<Locacao> hospedagem)
        {
            var hospedagens = hospedagem.ToListEmptyWhenNull();

            // Each rental is projected lazily as the result is enumerated; null or empty input
            // gives an empty sequence.
            return hospedagens.Any() ? hospedagens.Select(ProjectedAsDto) : Enumerable.Empty<LocacaoDto>();
        }

        /// <summary>
        /// ProdutoServico, Pessoa and ObjetoLocacao are dereferenced for their Id, so all three
        /// must be non-null or a NullReferenceException is thrown. The status is resolved by code,
        /// and history goes through HistoricoLocacaoProjection.MorfarCollection.
        /// </summary>
        public static Locacao Morfar(this LocacaoDto locacaoDto, string empresaReferencia)
        {
            return locacaoDto.Is<LocacaoDtoNull>() 
                ? null 
                : Locacao.Fabrica.Init()
                    .SetarId(locacaoDto.Id)
                    .SetarAtivo(locacaoDto.Ativo)
                    .SetarVersao(locacaoDto.Versao)
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarDataInicialLocacao(locacaoDto.DataInicialLocacao)
                    .SetarDataFinalLocacao(locacaoDto.DataFinalLocacao)
                    .SetarObservacao(locacaoDto.Observacao)
                    .SetarStatusLocacao(locacaoDto.SituacaoLocacao.Morfar())
                    .SetarDavOsGerado(locacaoDto.DavOsGerado)
                    .SetarDavOsReferencia(locacaoDto.DavOsReferencia.ToStringEmptyWhenNull())
                    .SetarUsuario(locacaoDto.Usuario)
                    .SetarProdutoServicoReferencia(locacaoDto.ProdutoServico.Id)
                    .SetarPessoaReferencia(locacaoDto.Pessoa.Id)
                    .AdicionarHistoricos(locacaoDto.HistoricoLocacao.MorfarCollection())
                    .SetarObjetoReferencia(locacaoDto.ObjetoLocacao.Id)
                    .SetarPrecoUnitario(locacaoDto.PrecoUnitario)
                    .SetarTotalPrePagamento(locacaoDto.TotalPrePagamento)
                    .SetarTotalDescontoJaAplicado(locacaoDto.TotalDescontoJaAplicado)
                    .SetarNumeroLocacao(locacaoDto.NumeroLocacao)
                    .Criar();
        }
    }
}
