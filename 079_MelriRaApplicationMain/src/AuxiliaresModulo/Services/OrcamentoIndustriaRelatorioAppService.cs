using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.Orcamentos;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{

    /// <summary>
    /// Serviço utilizado para manipular os relatórios de orcamentoindustria
    /// </summary>
    public class OrcamentoIndustriaRelatorioAppService : IOrcamentoIndustriaRelatorioAppService
    {
        private readonly IOrcamentoIndustriaRepositoryRead _repositoryRead;

        /// <summary>
        /// Instancia a classe de serviço.
        /// </summary>        
        /// <param name="repositoryRead">Repositório de leitura de orcamentoindustria.</param>
        public OrcamentoIndustriaRelatorioAppService(IOrcamentoIndustriaRepositoryRead repositoryRead)
        {
            _repositoryRead = repositoryRead;
        }

        /// <summary>
        /// Método utilizado para retornar orcamentoindustrias para emissão de relatório.
        /// </summary>
        /// <param name="dataInicial">Data Inicial da pesquisa.</param>
        /// <param name="dataFinal">Data Final da pesquisa.</param>
        /// <param name="tipoFiltroData">Tipo do filtro de data da pesquisa.</param>
        /// <param name="codigoSituacao">Código da situação da pesquisa.</param>
        /// <param name="pessoaReferencia">Referencia da pessoa da pesquisa.</param>
        /// <param name="usuarioIdentity">Usuario que está efetuando a pesquisa.</param>
        public async Task<IEnumerable<OrcamentoIndustriaRelatorioDto>> ObterOrcamentosIndustria(DateTime dataInicial, DateTime dataFinal, int tipoFiltroData, int codigoSituacao, string pessoaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The company always comes from the caller's identity, not from a parameter, so a user
            // only sees quotes of their own company.
            var espec = EntityBaseEmpresaSpecification<OrcamentoIndustria>.PorEmpresa(usuarioIdentity.IdEmpresa);
            espec = OrcamentoIndustriaSpecification.PorPessoa(espec, pessoaReferencia);
            // The int is cast to the enum without a range check; a value outside the defined
            // members is passed through to PorPeriodo as is.
            espec = OrcamentoIndustriaSpecification.PorPeriodo(espec, dataInicial, dataFinal, (TipoFiltroDataOrcamentoIndustria)tipoFiltroData);
            espec = OrcamentoIndustriaSpecification.PorSituacao(espec, codigoSituacao);
            // Page 1 with int.MaxValue as page size fetches every matching quote in a single page,
            // so the report is not truncated; the empty string is passed as the sort argument.
            var page = await _repositoryRead.Find(espec, string.Empty, 1, int.MaxValue);

            // Only the list of the page is projected; paging totals are dropped.
            return OrcamentoIndustriaProjection.ProjectedAsCollectionRelatorioDto(page.Lista);
        }
    }
}
