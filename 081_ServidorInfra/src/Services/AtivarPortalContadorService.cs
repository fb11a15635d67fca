/*
 * Decides once per revalidation period whether to obtain accounting-portal credentials for the
 * first emitente and, when due, stores them in that emitente's configuration. The constructor
 * loads active contador and emitente records into static lists. AtivarPortalContadorAsync first
 * checks a saved XML validation file and records today's date. It stops when the configuration
 * already holds what it needs. Otherwise it looks up the emitente's CNPJ, checks its CNAEs against
 * the list returned by the contabil service, requests credentials and writes the configuration
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes.Contabil;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCnpj;
using MelriRa.Infrastructure.Crosscutting.ValidacoesSistema;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    public class AtivarPortalContadorService : IAtivarPortalContadorService
    {
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IZenrizoContabilService _contabilService;

        /// <summary>
        /// Static, so all instances share these lists; CarregarEmpresas fills them and later
        /// constructions reuse them.
        /// </summary>
        private static IEnumerable<Pessoa> _emitentes = new List<Pessoa>();
        private static IEnumerable<Pessoa> _contadores = new List<Pessoa>();

        public AtivarPortalContadorService(IInstanciaService instanciaService,
            IZenrizoContabilService contabilService)
        {
            // Repositories are resolved through instanciaService, and the lists are loaded here so
            // they are ready before AtivarPortalContadorAsync runs.
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<Configuracao>>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _contabilService = contabilService;
            CarregarEmpresas();
        }

        private void CarregarEmpresas()
        {
            // Only _emitentes is checked, so while no active emitente exists, both queries run
            // again on every construction.
            if (_emitentes.Any()) return;
            _contadores = _pessoaRepositoryRead.Find(PessoaSpecifications.PorTipoCadastro(
                EntitySpecification<Pessoa>.Ativo(), TipoPessoaCadastro.Contador));
            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorTipoCadastro(EntitySpecification<Pessoa>.Ativo(),
                TipoPessoaCadastro.EmpresaZenrizoContabil));
        }

        /// <summary>
        /// A missing validation file counts as due; otherwise the file's own DeveRevalidar flag
        /// decides.
        /// </summary>
        private bool DeveRevalidar()
        {
            var xmlValidacaoContabil = XmlValidacaoContabil.Carregar();
            if (xmlValidacaoContabil.IsNull()) return true;
            return xmlValidacaoContabil.DeveRevalidar;
        }

        public async Task AtivarPortalContadorAsync()
        {
            if (!DeveRevalidar()) return;
            // Today's date is saved before any of the checks below, so an early return still
            // counts as this period's revalidation.
            XmlValidacaoContabil.Salvar(XmlValidacaoContabil.Criar().ComUltimaRevalidacao(DateTime.Today));

            // The configuration is keyed by the string form of the first emitente's Id.
            var configuracao = _configuracaoRepositoryRead.Get(_emitentes.FirstOrDefault().Id.ToString());
            var emitente = _emitentes.FirstOrDefault().ProjectedAsDto();
            var contadores = _contadores.ToListEmptyWhenNull().Select(x => x.ProjectedAsDto()).ToList();
            // Stops when a valid token exists and either the accountant email is valid or there
            // are no contadores; for example, a valid token, an invalid email and zero contadores
            // returns here.
            if (configuracao.Geral.TokenZenrizoContabil.IsNotNull() &&
                configuracao.Geral.TokenZenrizoContabil.Valido &&
                (configuracao.Geral.EmailContadorZenrizoContabil.Valido || !contadores.Any()))
                return;

            //Consultar CNAE e API
            var proxy = _configuracaoServidorRepositoryRead.GetProxyMatriz();
            IConsultaCnpjService consultaCnpjService = ConsultaCnpjServiceFactory.Create(proxy);

            // The lookup runs on the thread pool and .Result blocks until it finishes.
            var CnpjConsultaResponse = Task.Run(() => consultaCnpjService.Consultar(emitente.CpfCnpj));
            if (CnpjConsultaResponse.Result.Cnae is "0") return;
            var cnaes = await _contabilService.ObterCnaesValidos();

            var validacaoCnaes = CnpjConsultaResponse.Result.CnaesSecundarios.Intersect(cnaes).Any();

            // Both conditions must hold: the primary CNAE must be in the valid list and at least
            // one secondary CNAE must be too; a matching primary with no matching secondary
            // returns.
            if (!cnaes.Contains(CnpjConsultaResponse.Result.Cnae) || !validacaoCnaes) return;

            var gerarCredenciais = await _contabilService.GerarCredenciaisRotinaAsync(emitente, contadores);
            // The accountant email passed is the first contador's principal address, or an empty
            // string when none is available.
            if (gerarCredenciais != null)
                configuracao.AtualizarConfiguracaoContabil(gerarCredenciais.email,
                    contadores?.FirstOrDefault()?.EmailPrincipal?.Endereco ?? "",
                    gerarCredenciais.empresa_relacionada, gerarCredenciais.token);

            // Update runs even when no credentials were returned, saving the configuration as
            // loaded.
            _configuracaoRepositoryWrite.Update(configuracao);
        }
    }
}
