/*
 * Runs two background polling loops that pull data from the Scanntech API for each active issuing
 * company and write the results to local repositories. Start loads the companies once into a
 * static list, then launches one loop that fetches accepted and rejected promotions and another
 * that fetches resend requests for daily closings and movements. Both loops build a per-company
 * API client from that company's configuration, skip companies without valid Scanntech settings,
 * and sleep on a ManualResetEvent between passes. Stop raises the stop flag and sets both events
 * so that sleeping loops wake and exit, then clears the company list.
 */
namespace Servidor.Infra.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    using MelriRa.Application.Core.Projections.CadastrosProjection.Scanntech;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech;
    using MelriRa.Domain.Main.Aggregates.Scanntech;
    using MelriRa.Infrastructure.Crosscutting.Extensoes;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
    using MelriRa.Infrastructure.Data.Core.Interfaces;

    using Servidor.Infra.Interfaces;

    using ApiScanntechReceberService = MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech.ApiScanntechReceberService;
    using Classes = MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech.Classes;
    using Crosscutting = MelriRa.Infrastructure.Crosscutting;
    using Util = MelriRa.Infrastructure.Crosscutting.Util;

    public class ScanntechReceberInformacaoService : IScanntechReceberInformacaoService
    {
        #region Propriedades privadas

        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;

        /// <summary>
        /// Promotions are read to find an existing record by promotion id and company, then added
        /// or updated through this writer.
        /// </summary>
        private readonly IRepositoryBaseWrite<PromocaoScanntech> _promocaoScanntechRepositoryBaseWrite;

        private readonly IRepositoryRead<PromocaoScanntech> _promocaoScanntechRepositoryRead;

        /// <summary>
        /// Holds the stored daily-closing and movement records; the resend loop reads them by
        /// company, date and PDV number and writes them back after marking them as not
        /// synchronized.
        /// </summary>
        private readonly IRepositoryRead<ObjetoScanntechBase> _objetoScanntechRepositoryRead;

        private readonly IRepositoryBaseWrite<ObjetoScanntechBase> _objetoScanntechRepositoryWrite;

        private Thread _threadObterPromocoes;

        private Thread _threadObterReenvios;

        /// <summary>
        /// Static, so every instance shares the same events; Start replaces them and Stop sets them
        /// to cut a loop's wait short.
        /// </summary>
        private static ManualResetEvent _mreObterPromocoes;

        private static ManualResetEvent _mreObterReenvios;

        /// <summary>
        /// Static company cache shared by all instances; an empty list means not loaded yet, and
        /// Stop resets it so the next Start reloads it.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();

        /// <summary>
        /// Checked at the top of each loop pass; once true, both loops break on their next check.
        /// </summary>
        private bool _parar;

        /// <summary>
        /// Marks a promotions pass in progress so the promotions loop waits instead of starting
        /// another; Stop clears it.
        /// </summary>
        private bool _sincronizando;

        #endregion

        #region Construtores

        public ScanntechReceberInformacaoService(IInstanciaService instanciaService)
        {
            // Logging is initialised here, before Start can run either loop that calls
            // ScanntechLog.CriarLog.
            ScanntechLog.Init();

            // Each repository is resolved once from the instance service and kept for the lifetime
            // of the object.
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();

            _promocaoScanntechRepositoryBaseWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<PromocaoScanntech>>();
            _promocaoScanntechRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<PromocaoScanntech>>();
            _objetoScanntechRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ObjetoScanntechBase>>();
            _objetoScanntechRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ObjetoScanntechBase>>();
        }

        #endregion

        #region Metodos publicos

        public void Start()
        {
            try
            {
                // Companies are loaded before either thread starts because both loops iterate
                // _emitentes on their first pass.
                CarregarEmpresas();

                _threadObterPromocoes = new Thread(ThreadObterPromocoesAsync)
                                            {
                                                Priority = ThreadPriority.Lowest
                                            };
                // Cleared before the first thread starts so that a flag left true by an earlier
                // Stop does not end the new loop at once.
                _parar = false;

                // Created unsignalled, so the loop's WaitOne actually sleeps for the full interval
                // unless Stop sets it.
                _mreObterPromocoes = new ManualResetEvent(false);

                _threadObterPromocoes.Start();

                _threadObterReenvios = new Thread(ThreadObterReenviosAsync)
                                           {
                                               Priority = ThreadPriority.Lowest
                                           };

                _mreObterReenvios = new ManualResetEvent(false);

                _threadObterReenvios.Start();
            }
            catch (Exception)
            {
            }
        }

        public void Stop()
        {
            try
            {
                // The flag is cleared first so the promotions loop cannot be left waiting on it.
                _sincronizando = false;
                _parar = true;

                // Setting the events releases any WaitOne early, so each loop re-checks _parar and
                // breaks instead of sleeping up to 30 minutes or 8 hours.
                _mreObterPromocoes.Set();
                _mreObterReenvios.Set();

                // Each thread gets up to 3 seconds to finish on its own before Abort is called on
                // it.
                _threadObterPromocoes?.Join(3000);
                _threadObterPromocoes?.Abort();

                _threadObterReenvios?.Join(3000);
                _threadObterReenvios?.Abort();

                // Emptying the cache makes the next CarregarEmpresas query the repository again.
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Metodos privados

        private void CarregarEmpresas()
        {
            // Loads at most once while the list is non-empty; if the query finds no companies, the
            // next call queries again.
            if (_emitentes.Any())
            {
                return;
            }

            // Only active persons matching the emitente specification are queried, and OfType
            // keeps just the Emitente instances.
            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo())).
                OfType<Emitente>().ToListEmptyWhenNull();
        }

        private async void ThreadObterPromocoesAsync()
        {
            while (true)
            {
                try
                {
                    if (_parar)
                    {
                        break;
                    }

                    // A pass still flagged as running makes this loop wait on the event rather
                    // than start a second pass.
                    if (_sincronizando)
                    {
                        _mreObterPromocoes.WaitOne(TimeSpan.FromMinutes(Util.AmbienteTeste.IsValid ? 1 : 30));
                        continue;
                    }

                    _sincronizando = true;

                    foreach (var emitente in _emitentes)
                    {
                        var api = CriarApi(emitente.Id.ToString());

                        if (!api.IsNull())
                        {
                            await ObterPromocoesAsync(api, emitente.Id.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Per-company API errors are caught in ObterPromocoesAsync, so only failures
                    // such as those from CriarApi arrive here; they are logged and end the loop
                    // until the next Start.
                    ScanntechLog.CriarLog(ex.Message, true);
                    break;
                }
                finally
                {
                    // Runs on success, on error and on break, so the running flag never stays set
                    // after a pass.
                    _sincronizando = false;
                }

                // Waits 1 minute when Util.AmbienteTeste.IsValid is true and 30 minutes otherwise;
                // Stop's Set ends the wait early.
                _mreObterPromocoes.WaitOne(TimeSpan.FromMinutes(Util.AmbienteTeste.IsValid ? 1 : 30));
            }
        }

        private ApiScanntechReceberService CriarApi(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            // Null tells both loops to skip this company for the current pass.
            if (!configuracao.Geral.ScanntechValido)
            {
                return null;
            }

            // The proxy is optional: a missing server configuration or Geral section yields null
            // through the null-conditional chain.
            var webProxy = _configuracaoServidorRepositoryRead.Get(idEmpresa)?.Geral?.ObterProxy();

            return new ApiScanntechReceberService(
                configuracao.Geral.UsuarioScanntech.Valor,
                configuracao.Geral.SenhaScanntech.ValorDescifrado,
                Crosscutting.Model.InformacoesSistema.ObterReleaseSistema(),
                webProxy,
                configuracao.Geral.Url1.Valor,
                configuracao.Geral.Url2.Valor,
                configuracao.Geral.Url3.Valor);
        }

        private async Task ObterPromocoesAsync(ApiScanntechReceberService api, string idEmpresa)
        {
            try
            {
                // Accepted promotions are handled before rejected ones; when the accepted query
                // throws, the rejected one is skipped for this company, the error is logged here
                // and not rethrown, so the loop moves on to the next company.
                await ConsultarPromocoesAceitasAsync(api, idEmpresa);
                await ConsultarPromocoesRejeitadasAsync(api, idEmpresa);
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"ObterPromocoesAsync: {ex.Message}", true);
            }
        }

        private async Task ConsultarPromocoesAceitasAsync(ApiScanntechReceberService api, string idEmpresa)
        {
            try
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                // The request filter carries this company's Scanntech code and store number and
                // asks for promotions in state Enviado.
                var promocaoScanntech = Classes.PromocaoScanntech.Criar().ComIdEmpresaScanntech(configuracao.Geral.CodigoEmpresaScanntech.Valor).
                    ComIdLocal(configuracao.Geral.NumeroLojaScanntech.Valor).
                    ComEstado(Crosscutting.Enum.Scanntech.EstadoPromocao.Enviado);

                var retorno = await api.GetAsync<Classes.PromocaoScanntech, Classes.RetornoPromocao>(promocaoScanntech);

                // Each returned promotion is matched by its id within this company only, so the
                // same id under another company is not touched.
                foreach (var promocaoRetorno in retorno.results)
                {
                    var promocoes = _promocaoScanntechRepositoryRead.FindOne(
                        PromocaoScanntechSpecifications.PorEmpresa(
                            PromocaoScanntechSpecifications.PorIdPromocao(promocaoRetorno.id),
                            HelperObjectId.TryParseReferencia(idEmpresa)));

                    // Unknown promotion: built from the API result and added; stored but inactive:
                    // reactivated; stored and active: left unchanged.
                    if (promocoes.IsNull())
                    {
                        var promocao = PromocaoScanntechProjection.Morfar(promocaoRetorno, idEmpresa);
                        _promocaoScanntechRepositoryBaseWrite.Add(promocao);
                    }
                    else if (promocoes.IsNotNull() && !promocoes.Ativo)
                    {
                        promocoes.Ativar();
                        _promocaoScanntechRepositoryBaseWrite.Update(promocoes);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with this method's tag and rethrown, so ObterPromocoesAsync logs it again
                // and skips the rejected query.
                ScanntechLog.CriarLog($"ConsultarPromocoes: {ex.Message}", true);

                throw;
            }
        }

        private async Task ConsultarPromocoesRejeitadasAsync(ApiScanntechReceberService api, string idEmpresa)
        {
            try
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                // Same filter as the accepted query but with state Rejeitado.
                var promocaoScanntech = Classes.PromocaoScanntech.Criar().ComIdEmpresaScanntech(configuracao.Geral.CodigoEmpresaScanntech.Valor).
                    ComIdLocal(configuracao.Geral.NumeroLojaScanntech.Valor).
                    ComEstado(Crosscutting.Enum.Scanntech.EstadoPromocao.Rejeitado);

                var retorno = await api.GetAsync<Classes.PromocaoScanntech, Classes.RetornoPromocao>(promocaoScanntech);

                foreach (var promocaoRetorno in retorno.results)
                {
                    var promocoes = _promocaoScanntechRepositoryRead.FindOne(
                        PromocaoScanntechSpecifications.PorEmpresa(
                            PromocaoScanntechSpecifications.PorIdPromocao(promocaoRetorno.id),
                            HelperObjectId.TryParseReferencia(idEmpresa)));

                    // Only promotions already stored are deactivated; rejected ids with no local
                    // record are ignored and nothing is created for them.
                    if (promocoes.IsNotNull())
                    {
                        promocoes.Desativar();
                        _promocaoScanntechRepositoryBaseWrite.Update(promocoes);
                    }
                }
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"ConsultarPromocoes: {ex.Message}", true);

                throw;
            }
        }

        /// <summary>
        /// Same loop shape as the promotions loop, but with no running-flag guard; each pass
        /// handles every company, then sleeps.
        /// </summary>
        private async void ThreadObterReenviosAsync()
        {
            while (true)
            {
                try
                {
                    if (_parar)
                    {
                        break;
                    }

                    foreach (var emitente in _emitentes)
                    {
                        var api = CriarApi(emitente.Id.ToString());

                        if (!api.IsNull())
                        {
                            // Daily closings are handled before movements, and each wrapper
                            // catches its own errors, so a failed closing query does not stop the
                            // movement query.
                            await ObterReenviosFechamentoDiarioAsync(api, emitente.Id.ToString());

                            await ObterReenviosMovimentacaoAsync(api, emitente.Id.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    ScanntechLog.CriarLog(ex.Message, true);

                    break;
                }

                // Waits 2 minutes when Util.AmbienteTeste.IsValid is true and 8 hours otherwise;
                // Stop's Set ends the wait early.
                _mreObterReenvios.WaitOne(Util.AmbienteTeste.IsValid ? TimeSpan.FromMinutes(2) : TimeSpan.FromHours(8));
            }
        }

        private async Task ObterReenviosFechamentoDiarioAsync(ApiScanntechReceberService api, string idEmpresa)
        {
            try
            {
                await ConsultarReenviosFechamentoDiarioAsync(api, idEmpresa);
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"ObterReenviosFechamentoDiarioAsync: {ex.Message}", true);
            }
        }

        private async Task ConsultarReenviosFechamentoDiarioAsync(ApiScanntechReceberService api, string idEmpresa)
        {
            try
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                var reenvioFechamentoDiario =
                    Classes.FechamentoDiarioScanntechSolicitacaoReenvio.Criar().ComIdEmpresaScanntech(configuracao.Geral.CodigoEmpresaScanntech.Valor).
                        ComIdLocal(configuracao.Geral.NumeroLojaScanntech.Valor);

                // The API answers with a list of resend items, each carrying a date in fecha and
                // an optional codigoCaja.
                var retorno = await api.GetAsync<Classes.FechamentoDiarioScanntechSolicitacaoReenvio, IEnumerable<Classes.RetornoItemReenvio>>(reenvioFechamentoDiario);

                foreach (var solicitacaoReenvio in retorno)
                {
                    // With a codigoCaja, only one closing is targeted: for example codigoCaja "3"
                    // selects this company's closing for PDV 3 on the fecha date.
                    if (solicitacaoReenvio.codigoCaja.IsNotNull())
                    {
                        var fechamentoDiarioScanntech = _objetoScanntechRepositoryRead.FindOne(
                            ObjetoScanntechSpecifications.PorTipo<FechamentoDiarioSincronizacaoScanntech>(
                                ObjetoScanntechSpecifications.PorNumeroPdv(
                                    ObjetoScanntechSpecifications.PorDataIgual(
                                        ObjetoScanntechSpecifications.PorEmpresa(HelperObjectId.TryParseReferencia(idEmpresa)),
                                        HelperDate.TryToDateTime(solicitacaoReenvio.fecha)), solicitacaoReenvio.codigoCaja.ToInt())));

                        if (fechamentoDiarioScanntech.IsNotNull())
                        {
                            // The record is marked as not synchronized and saved; when no closing
                            // matches, nothing happens.
                            _objetoScanntechRepositoryWrite.Update(fechamentoDiarioScanntech.SetarNaoSincronizado());
                        }
                    }
                    else
                    {
                        // Without a codigoCaja, every closing of this company on the fecha date is
                        // marked.
                        var retornoObjetoScanntech = _objetoScanntechRepositoryRead.Find(
                            ObjetoScanntechSpecifications.PorTipo<FechamentoDiarioSincronizacaoScanntech>(
                                ObjetoScanntechSpecifications.PorDataIgual(
                                    ObjetoScanntechSpecifications.PorEmpresa(HelperObjectId.TryParseReferencia(idEmpresa)),
                                    HelperDate.TryToDateTime(solicitacaoReenvio.fecha)))).ToListEmptyWhenNull();

                        foreach (var objeto in retornoObjetoScanntech)
                        {
                            _objetoScanntechRepositoryWrite.Update(objeto.SetarNaoSincronizado());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"ConsultarReenviosFechamentoDiarioAsync: {ex.Message}", true);

                throw;
            }
        }

        private async Task ObterReenviosMovimentacaoAsync(ApiScanntechReceberService api, string idEmpresa)
        {
            try
            {
                await ConsultarReenviosMovimentacaoAsync(api, idEmpresa);
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"ObterReenviosMovimentacaoAsync: {ex.Message}", true);
            }
        }

        private async Task ConsultarReenviosMovimentacaoAsync(ApiScanntechReceberService api, string idEmpresa)
        {
            try
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                var reenvioMovimentacao =
                    Classes.MovimentacaoScanntechSolicitacaoReenvio.Criar().ComIdEmpresaScanntech(configuracao.Geral.CodigoEmpresaScanntech.Valor).
                        ComIdLocal(configuracao.Geral.NumeroLojaScanntech.Valor);

                // Same request shape as the daily-closing resend query, but built from the
                // movement request class with this company's code and store number.
                var retorno = await api.GetAsync<Classes.MovimentacaoScanntechSolicitacaoReenvio, IEnumerable<Classes.RetornoItemReenvio>>(reenvioMovimentacao);

                foreach (var solicitacaoReenvio in retorno)
                {
                    if (solicitacaoReenvio.codigoCaja.IsNotNull())
                    {
                        // Unlike closings, which use FindOne, this uses Find, so every movement of
                        // that PDV on that date is marked, not just one.
                        var retornoObjetoScanntech = _objetoScanntechRepositoryRead.Find(
                            ObjetoScanntechSpecifications.PorTipo<MovimentacaoSincronizacaoScanntech>(
                                ObjetoScanntechSpecifications.PorNumeroPdv(
                                    ObjetoScanntechSpecifications.PorDataIgual(
                                        ObjetoScanntechSpecifications.PorEmpresa(HelperObjectId.TryParseReferencia(idEmpresa)),
                                        HelperDate.TryToDateTime(solicitacaoReenvio.fecha)),
                                    solicitacaoReenvio.codigoCaja.ToInt()))).ToListEmptyWhenNull();

                        foreach (var objeto in retornoObjetoScanntech)
                        {
                            _objetoScanntechRepositoryWrite.Update(objeto.SetarNaoSincronizado());
                        }
                    }
                    else
                    {
                        // Without a codigoCaja, every movement of this company on the fecha date
                        // is marked.
                        var retornoObjetoScanntech = _objetoScanntechRepositoryRead.Find(
                            ObjetoScanntechSpecifications.PorTipo<MovimentacaoSincronizacaoScanntech>(
                                ObjetoScanntechSpecifications.PorDataIgual(
                                    ObjetoScanntechSpecifications.PorEmpresa(HelperObjectId.TryParseReferencia(idEmpresa)),
                                    HelperDate.TryToDateTime(solicitacaoReenvio.fecha)))).ToListEmptyWhenNull();

                        foreach (var objeto in retornoObjetoScanntech)
                        {
                            _objetoScanntechRepositoryWrite.Update(objeto.SetarNaoSincronizado());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown so that ObterReenviosMovimentacaoAsync logs it again and
                // stops there.
                ScanntechLog.CriarLog($"ConsultarReenviosMovimentacaoAsync: {ex.Message}", true);

                throw;
            }
        }

        #endregion
    }
}
