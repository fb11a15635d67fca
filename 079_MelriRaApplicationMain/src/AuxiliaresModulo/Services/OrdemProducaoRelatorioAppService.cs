/*
 * Builds report data for production orders and disassemblies by chaining specification filters
 * onto one read repository, starting from a company filter, then projecting the matched entities
 * into DTOs. The three query methods share only the injected repository and don't depend on each
 * other. The last one returns the orders linked to a parent reference, with the parent order
 * itself added at the end of the list.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Serviço utilizado para manipular os relatórios de ordemproducao
    /// </summary>
    public class OrdemProducaoRelatorioAppService : IOrdemProducaoRelatorioAppService
    {
        /// <summary>
        /// The single data source for every query in this service; it is set once in the
        /// constructor.
        /// </summary>
        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;

        /// <summary>
        /// Instancia a classe de serviço.
        /// </summary>        
        /// <param name="ordemProducaoRepositoryRead">Repositório de leitura de ordemproducao.</param>
        public OrdemProducaoRelatorioAppService(IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead)
        {
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
        }

        /// <summary>
        /// Método utilizado para retornar ordens de produção para emissão de relatório.
        /// </summary>
        public IEnumerable<OrdemProducaoRelatorioDto> ObterOrdensProducao(string produtoProduzidoReferencia, DateTime dataInicial, DateTime dataFinal, int codigoSituacao, string empresaReferencia)
        {
            // Each specification call takes the previous specification and returns a combined one,
            // so the filters stack up starting from the company.
            var spec = OrdemProducaoSpecification.PorProdutoProduzido(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(empresaReferencia), produtoProduzidoReferencia);
            spec = OrdemProducaoSpecification.PorSituacao(spec, codigoSituacao);
            spec = OrdemProducaoSpecification.PorDataHoraEmissao(spec, dataInicial, dataFinal);
           
            // All matches are returned with no paging.
            var retorno = _ordemProducaoRepositoryRead.Find(spec);
            return OrdemProducaoProjection.ProjectedAsCollectionRelatorioDto(retorno);
        }
        /// <summary>
        /// Método utilizado para retornar desmontagens para emissão de relatório.
        /// </summary>
        public IEnumerable<DesmontagemRelatorioDto> ObterDesmontagens(string produtoProduzidoReferencia, string ordemProducaoReferencia, DateTime dataInicial, DateTime dataFinal, bool pesquisarDataInicial, string empresaReferencia)
        {
            // The order reference filter is nested between the company and produced-product
            // filters.
            var spec = OrdemProducaoSpecification.PorProdutoProduzido(OrdemProducaoSpecification.PorId(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(empresaReferencia), ordemProducaoReferencia), produtoProduzidoReferencia);
            spec = OrdemProducaoSpecification.PorDesmontado(spec);
            // The date filter applies only when no order reference is given. Example: an empty
            // reference with pesquisarDataInicial true uses the start-date filter; with false it
            // uses the end-date filter; any non-empty reference keeps spec unchanged.
            spec = string.IsNullOrEmpty(ordemProducaoReferencia) ? pesquisarDataInicial ? OrdemProducaoSpecification.PorDesmontadoDataHoraInicio(spec, dataInicial, dataFinal) : OrdemProducaoSpecification.PorDesmontadoDataHoraFim(spec, dataInicial, dataFinal) : spec;

            var retorno = _ordemProducaoRepositoryRead.Find(spec);
            return OrdemProducaoProjection.ProjectedAsCollectionDesmontagemRelatorioDto(retorno);
        }


        /// <summary>
        /// Método utilizado para retornar a ordem de produção e as ordens de produção vinculadas a ela.
        /// </summary>
        /// <param name="ordemProducaoReferenciaParent">Referencia da Ordem de Produção</param>
        /// <param name="empresaReferencia">Empresa Referencia</param>
        public IEnumerable<OrdemProducaoDto> ObterOrdensProducaoPorOrdemProducaoReferenciaParentAsync(string ordemProducaoReferenciaParent, string empresaReferencia)
        {
            var specOp = OrdemProducaoSpecification.PorId(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(empresaReferencia), ordemProducaoReferenciaParent);
            // A null result becomes an empty list, so Count and Clear below are safe to call.
            var lstOp = _ordemProducaoRepositoryRead.Find(specOp).ToListEmptyWhenNull();
            // An empty parent reference gives an empty result even when the lookup found rows.
            if (string.IsNullOrEmpty(ordemProducaoReferenciaParent) || lstOp.Count == 0)
            {
                // Clearing drops any rows found for an empty reference.
                lstOp.Clear();
                return OrdemProducaoProjection.ProjectedAsCollectionDto(lstOp);
            }

            // This query has no company filter; it matches on the parent reference only.
            var lstConstrucao = _ordemProducaoRepositoryRead.Find(OrdemProducaoSpecification.PorOrdemProducaoReferenciaParent(ordemProducaoReferenciaParent)).ToListEmptyWhenNull();
            // Index 0 is safe because the count was checked above; the parent ends up after its
            // linked orders.
            lstConstrucao.Add(lstOp[0]);

            return OrdemProducaoProjection.ProjectedAsCollectionDto(lstConstrucao);
        }
    }
}
