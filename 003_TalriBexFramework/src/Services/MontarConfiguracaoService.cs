/*
 * Builds the general configuration and the server configuration from the one ConfiguracaoConversao
 * returned by the configuration app service. Each is merged with the first stored record of its
 * own type, which serves as a default, and each is saved by clearing its table and adding the new
 * record. MontarConfiguracao first primes InformacaoPadrao with the PlanoConta, CentroCusto and
 * pessoa read repositories and runs its Carregar steps; MontarConfiguracaoServidor skips that
 * step. Both Montar methods key the returned Persistent with the app record's Id. Each Salvar
 * method takes the output of its matching Montar method.
 */
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.Framework.Services.Interfaces;
using TalriBex.Framework.Projections.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using Configuracao = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Configuracao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
#pragma warning disable 1591

namespace TalriBex.Framework.Services
{
    public class MontarConfiguracaoService : IMontarConfiguracaoService
    {
        private readonly IConfiguracaoAppService _configuracaoAppService;
        private readonly IRepositoryBaseWrite<Configuracao> _repositoryConfiguracaoWrite;
        private readonly IRepositoryRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryRead<CentroCusto> _centroCustoRepositoryRead;
        /// <summary>
        /// This reads the same Configuracao table that _repositoryConfiguracaoWrite clears.
        /// MontarConfiguracao takes its first row as the default.
        /// </summary>
        private readonly IRepositoryRead<Configuracao> _repositoryConfiguracaoRepositoryRead;
        private readonly IRepositoryRead<ConfiguracaoServidor> _repositoryConfiguracaoServidorRead;
        private readonly IRepositoryBaseWrite<ConfiguracaoServidor> _repositoryConfiguracaoServidorWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public MontarConfiguracaoService(IConfiguracaoAppService configuracaoAppService,
                                         IRepositoryBaseWrite<Configuracao> repositoryConfiguracaoWrite,
                                         IRepositoryRead<PlanoConta> planoContaRepositoryRead, 
                                         IRepositoryRead<CentroCusto> centroCustoRepositoryRead,
                                         IRepositoryRead<ConfiguracaoServidor> repositoryConfiguracaoServidorRead,
                                         IRepositoryBaseWrite<ConfiguracaoServidor> repositoryConfiguracaoServidorWrite,
                                         IRepositoryRead<Configuracao> repositoryConfiguracaoRepositoryRead,
                                         IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _configuracaoAppService = configuracaoAppService;
            _repositoryConfiguracaoWrite = repositoryConfiguracaoWrite;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _repositoryConfiguracaoServidorRead = repositoryConfiguracaoServidorRead;
            _repositoryConfiguracaoServidorWrite = repositoryConfiguracaoServidorWrite;
            _repositoryConfiguracaoRepositoryRead = repositoryConfiguracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// SetarRepository hands over the repositories before the CarregarEmpresas,
        /// CarregarPlanoContas and CarregarCentroCustos calls, in that order. The chain is rebuilt
        /// from Init on every call to MontarConfiguracao.
        /// </summary>
        private void InicializarDados()
        {
            InformacaoPadrao.Init()
                .SetarRepository(_planoContaRepositoryRead, _centroCustoRepositoryRead)
                .SetarRepository(_pessoaRepositoryRead)
                .CarregarEmpresas()
                .CarregarPlanoContas()
                .CarregarCentroCustos();
        }
        #region Conversão

        /// <summary>
        /// Passes the stored default to ConfiguracaoProjection together with the converted data.
        /// The default is null when no Configuracao row exists yet.
        /// </summary>
        private Configuracao RetornaObjetoConfiguracao(ConfiguracaoConversao configuracaoConversao, Configuracao configuracaoPadrao)
        {
            return ConfiguracaoProjection.RetornaObjetoConfiguracao(configuracaoConversao, configuracaoPadrao);
        }

        private ConfiguracaoServidor RetornaObjetoConfiguracaoServidor(ConfiguracaoConversao configuracaoConversao, ConfiguracaoServidor configuracaoServidorPadrao)
        {
            return ConfiguracaoProjection.RetornaObjetoConfiguracaoServidor(configuracaoConversao, configuracaoServidorPadrao);
        }

        #endregion

        #region Salvar e Montar a configuração

        public async Task<Persistent<Configuracao>> MontarConfiguracao()
        {
            InicializarDados();

            // The predicate x => true matches every row, so this takes whichever configuration the
            // repository returns first, or null if the table is empty.
            var configuracaoPadrao = _repositoryConfiguracaoRepositoryRead.Find(new DirectSpecification<Configuracao>(x => true)).FirstOrDefault();

            // The Id of this app record, not the Id of the stored default, becomes the key of the
            // returned Persistent.
            ConfiguracaoConversao configuracaoConversao = await _configuracaoAppService.ObterConfiguracao();

            return new Persistent<Configuracao>(configuracaoConversao.Id, RetornaObjetoConfiguracao(configuracaoConversao,configuracaoPadrao));
        }

        public async Task SalvarConfiguracao(Persistent<Configuracao> configuracao)
        {
            await Task.Factory.StartNew(() =>
            {
                // Stored configurations are cleared before the new one is added, so a save
                // replaces the existing record instead of adding a second one beside it.
                _repositoryConfiguracaoWrite.DeleteAll();
                _repositoryConfiguracaoWrite.AddAsync(configuracao.Obj);
            });
        }

        #endregion

        #region Salvar e Montar a configuração do Servidor

        public async Task<Persistent<ConfiguracaoServidor>> MontarConfiguracaoServidor()
        {
            // This is the same first-row lookup as in MontarConfiguracao, but against
            // ConfiguracaoServidor, and no InicializarDados call comes before it.
            var configuracaoPadraoServidor = _repositoryConfiguracaoServidorRead.Find(new DirectSpecification<ConfiguracaoServidor>(x => true)).FirstOrDefault();

            // Reads the same app configuration record as MontarConfiguracao; only the projection
            // applied to it differs.
            ConfiguracaoConversao configuracaoConversao = await _configuracaoAppService.ObterConfiguracao();

            return new Persistent<ConfiguracaoServidor>(configuracaoConversao.Id, RetornaObjetoConfiguracaoServidor(configuracaoConversao, configuracaoPadraoServidor));
        }

        public async Task SalvarConfiguracaoServidor(Persistent<ConfiguracaoServidor> configuracaoServidor)
        {
            await Task.Factory.StartNew(() =>
            {
                // Clears and then adds, in the same order as SalvarConfiguracao, but here with the
                // synchronous Add.
                _repositoryConfiguracaoServidorWrite.DeleteAll();
                _repositoryConfiguracaoServidorWrite.Add(configuracaoServidor.Obj);
            });
        }

        #endregion
    }
}
