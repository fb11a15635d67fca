/*
 * Stores the EFD Contribuições form values for the user's company and then produces the file's
 * lines from them. ObterLinhasParaGeracaoDoArquivo first saves the DTO through
 * AtualizarParametrosArquivoEfdContribuicao. It then copies the same DTO into a domain parameter
 * object and hands that object to the domain EFD service on a separate task.
 * ObterParametrosArquivoEfdContribuicaoDto reads the saved record back so the form can be
 * refilled. The saved record and the generation input are two different types that share one short
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;
using ParametrosArquivoEfdContribuicao = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais.ParametrosArquivoEfdContribuicao;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class GeradorArquivoEfdContribuicaoAppService : IGeradorArquivoEfdContribuicaoAppService
    {
        private readonly IEfdContribuicaoService _efdContribuicaoService;
        private readonly IInventarioService _inventarioService;

        /// <summary>
        /// Both repositories work on the persisted aggregate bound by the using alias. It has the
        /// same short name as the domain-services parameter type built for generation, and the
        /// alias is what tells the two apart.
        /// </summary>
        private readonly IRepositoryBaseWrite<ParametrosArquivoEfdContribuicao> _parametrosArquivoEfdContribuicaoRepositoryWrite;
        private readonly IRepositoryRead<ParametrosArquivoEfdContribuicao> _parametrosArquivoEfdContribuicaoRepositoryRead;

        public GeradorArquivoEfdContribuicaoAppService(IEfdContribuicaoService efdContribuicaoService, 
                                                       IInventarioService inventarioService,
                                                       IRepositoryBaseWrite<ParametrosArquivoEfdContribuicao> parametrosArquivoEfdContribuicaoRepositoryWrite,
                                                       IRepositoryRead<ParametrosArquivoEfdContribuicao> parametrosArquivoEfdContribuicaoRepositoryRead)
        {
            _efdContribuicaoService = efdContribuicaoService;
            _inventarioService = inventarioService;

            _parametrosArquivoEfdContribuicaoRepositoryWrite = parametrosArquivoEfdContribuicaoRepositoryWrite;
            _parametrosArquivoEfdContribuicaoRepositoryRead = parametrosArquivoEfdContribuicaoRepositoryRead;
        }

        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivo(GeradorArquivoEfdContribuicaoDto parametrosGeracaoArquivoFiscal, IUsuarioIdentity usuarioIdentity)
        {
            // The save runs before generation. It catches and logs every exception, so a failed
            // save never stops the file from being generated.
            await AtualizarParametrosArquivoEfdContribuicao(parametrosGeracaoArquivoFiscal, usuarioIdentity);

            // Each DTO field is copied one-to-one through the fluent builder, and Build produces
            // the immutable input. The fully qualified name is needed because the short name
            // points at the persisted aggregate.
            MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao.ParametrosArquivoEfdContribuicao parametros = MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao.ParametrosArquivoEfdContribuicao.Criar()
                .ComDataInicial(parametrosGeracaoArquivoFiscal.DataInicial)
                .ComDataFinal(parametrosGeracaoArquivoFiscal.DataFinal)
                .ComIndicadorDeSituacaoEspecial(parametrosGeracaoArquivoFiscal.IndicadorDeSituacaoEspecial)
                .ComFinalidade(parametrosGeracaoArquivoFiscal.Finalidade)
                .ComNumeroRecibo(parametrosGeracaoArquivoFiscal.NumeroRecibo)
                .ComIndicadorDeIncidenciaTributaria(parametrosGeracaoArquivoFiscal.IndicadorDeIncidenciaTributaria)
                .ComIndicadorDeMetodoDeApropriacaoDeCreditos(parametrosGeracaoArquivoFiscal.IndicadorDeMetodoDeApropriacaoDeCreditos)
                .ComIndicadorDoTipoDeContribuicao(parametrosGeracaoArquivoFiscal.IndicadorDoTipoDeContribuicao)
                .ComAtividadePreponderante(parametrosGeracaoArquivoFiscal.AtividadePreponderante)
                .ComIndicadorNaturezaPessoaJuridica(parametrosGeracaoArquivoFiscal.IndicadorNaturezaPessoaJuridica)
                .ComContribuinteDoIpi(parametrosGeracaoArquivoFiscal.ContribuinteDoIpi)
                .ComReceitaBrutaNaoCumulativaTributadaNoMercadoInterno(parametrosGeracaoArquivoFiscal.ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno)
                .ComReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno(parametrosGeracaoArquivoFiscal.ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno)
                .ComReceitaBrutaNaoCumulativaExportacao(parametrosGeracaoArquivoFiscal.ReceitaBrutaNaoCumulativaExportacao)
                .ComReceitaBrutaCumulativa(parametrosGeracaoArquivoFiscal.ReceitaBrutaCumulativa)
                .ComReceitaBrutaTotal(parametrosGeracaoArquivoFiscal.ReceitaBrutaTotal)
                .ComIdentificacaoScp(parametrosGeracaoArquivoFiscal.IdentificacaoScp)
                .ComDescricaoScp(parametrosGeracaoArquivoFiscal.DescricaoScp)
                .Build();

            // GerarEfdContribuicao returns the lines directly rather than a Task, so it is wrapped
            // in Task.Factory.StartNew and awaited to keep the caller asynchronous. The inventory
            // service is passed through for the generator's own use.
            IEnumerable<string> gerarEfdContribuicao = await Task.Factory.StartNew(() =>
            {
                return _efdContribuicaoService.GerarEfdContribuicao(parametros, _inventarioService, usuarioIdentity);
            });

            return gerarEfdContribuicao;
        }

        /// <summary>
        /// Returns an empty DTO both when the company has no saved record and when the lookup
        /// throws. Callers therefore cannot distinguish a first use from a read failure.
        /// </summary>
        public GeradorArquivoEfdContribuicaoDto ObterParametrosArquivoEfdContribuicaoDto(string idEmpresa)
        {
            try
            {
                ParametrosArquivoEfdContribuicao parametrosArquivoEfdContribuicao = _parametrosArquivoEfdContribuicaoRepositoryRead
                    .FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoEfdContribuicao>.PorEmpresa(idEmpresa));

                if (parametrosArquivoEfdContribuicao == null)
                    return new GeradorArquivoEfdContribuicaoDto();

                return ParametrosArquivoEfdContribuicaoProjection.ProjectedAsDto(parametrosArquivoEfdContribuicao);
            }
            catch (Exception) { return new GeradorArquivoEfdContribuicaoDto(); }
        }

        /// <summary>
        /// Keeps one record per company. When a record exists, its Id is written onto the DTO,
        /// which also changes the caller's object. Morfar then yields an entity carrying that Id,
        /// and UpdateAsync writes over the stored record. When no record exists, the DTO keeps
        /// whatever Id it arrived with.
        /// </summary>
        private async Task AtualizarParametrosArquivoEfdContribuicao(GeradorArquivoEfdContribuicaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                ParametrosArquivoEfdContribuicao parametrosEfdContribuicaoExistente = _parametrosArquivoEfdContribuicaoRepositoryRead
                    .FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoEfdContribuicao>.PorEmpresa(usuarioIdentity.IdEmpresa));
                if (parametrosEfdContribuicaoExistente != null)
                {
                    dto.Id = parametrosEfdContribuicaoExistente.Id.ToString();
                }

                ParametrosArquivoEfdContribuicao parametrosEfdContribuicao = ParametrosArquivoEfdContribuicaoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
                await _parametrosArquivoEfdContribuicaoRepositoryWrite.UpdateAsync(parametrosEfdContribuicao);
            }
            catch (Exception e)
            {
                // The error is only logged and never rethrown, so generation goes on with the
                // unsaved values.
                LoggerFactory.CreateLog().LogError("Falha ao Atualizar Parâmetros Arquivo EFD Contribuição", e);
            }
        }
    }
}
