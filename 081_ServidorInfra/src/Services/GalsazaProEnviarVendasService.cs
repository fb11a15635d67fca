/*
 * Sends pending sales sync records to the GalsazaPro API in batches, per active emitter. Start
 * loads the emitters once into a static list, runs a sync at once on a low-priority thread, then
 * repeats it on an Rx interval: every minute when AmbienteTeste.IsValid, otherwise every hour.
 * Each run takes the emitters one after another. For each emitter whose configuration has
 * GalsazaPro enabled, it opens an API client, reads the unsynced records, projects each referenced
 * Movimentacao into a VendaGalsazaPro and posts them in groups of TamanhoLote. After a post
 * returns, the records are marked synced; after a failure they get a transient or definitive error
 * message, chosen by exception type. The _sincronizando flag makes a run that starts during
 * another one log and return.
 */
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.GalsazaProProjection;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.GalsazaPro;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiGalsazaPro;
using MelriRa.Infrastructure.Crosscutting.Service.ApiGalsazaPro.Classes;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Servidor.Infra.Services
{
    public class GalsazaProEnviarVendasService : IGalsazaProEnviarVendasService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<VendaSincronizacaoGalsazaPro> _sincronizacaoRepositoryRead;
        private readonly IRepositoryBaseWrite<VendaSincronizacaoGalsazaPro> _sincronizacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        /// <summary>
        /// Static, so every instance shares it. CarregarEmpresas fills it only while it is empty,
        /// and Stop empties it so the next Start queries again.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();
        /// <summary>
        /// Set for the whole of a Sincronizar run and cleared in its finally block.
        /// </summary>
        private bool _sincronizando;
        /// <summary>
        /// Holds the interval subscription so a later Start or Stop can dispose it.
        /// </summary>
        private IDisposable _disposable;
        /// <summary>
        /// Batch size. SincronizarVendasAsync posts each time this many converted sales have built
        /// up.
        /// </summary>
        private const int TamanhoLote = 50;

        public GalsazaProEnviarVendasService(IInstanciaService instanciaService)
        {
            // The log is initialised before anything else in the service can write to it.
            GalsazaProLog.Init();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _sincronizacaoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<VendaSincronizacaoGalsazaPro>>();
            _sincronizacaoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<VendaSincronizacaoGalsazaPro>>();
            _movimentacaoRepositoryRead = instanciaService.RetornarInstancia<IMovimentacaoRepositoryRead>();
            _usuarioRepositoryRead = instanciaService.RetornarInstancia<IUsuarioRepositoryRead>();
        }

        public void Start()
        {
            // Emitters must be loaded before the first sync, because Sincronizar only iterates
            // _emitentes. The immediate ThreadSincronizar call covers startup, since
            // Observable.Interval first fires one full period later. The old subscription is
            // disposed so repeated Start calls do not stack timers. Any exception is swallowed.
            try
            {
                CarregarEmpresas();
                ThreadSincronizar();

                _disposable?.Dispose();
                _disposable = Observable
                    .Interval(AmbienteTeste.IsValid ? TimeSpan.FromMinutes(1) : TimeSpan.FromHours(1))
                    .Subscribe(x => ThreadSincronizar());
            }
            catch (Exception)
            {
            }
        }

        private void CarregarEmpresas()
        {
            // When the list is already loaded, the query is skipped. Emitters activated later are
            // not seen until Stop clears the list.
            if (_emitentes.Any()) return;
            _emitentes = _pessoaRepositoryRead
                .Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo()))
                .OfType<Emitente>()
                .ToListEmptyWhenNull();
        }

        private void ThreadSincronizar()
        {
            // Eh importante que seja em uma thread paralela para nao bloquear a inicializacao do restante do servico
            new Thread(x => Sincronizar())
            {
                Priority = ThreadPriority.Lowest
            }.Start();
        }

        /// <summary>
        /// Because this is async void, it catches everything itself. The finally block resets the
        /// flag even after a failure.
        /// </summary>
        private async void Sincronizar()
        {
            try
            {
                // A timer tick that arrives while a run is active only writes a log entry.
                if (_sincronizando)
                {
                    GalsazaProLog.CriarLog("Retornou porque esta sincronizando");
                    return;
                }

                _sincronizando = true;

                // Each emitter is awaited before the next one starts, so emitters never sync in
                // parallel.
                foreach (var emitente in _emitentes)
                {
                    await SincronizarAsync(emitente);
                }
            }
            catch (Exception e)
            {
                GalsazaProLog.CriarLog(e.Message, true);
            }
            finally
            {
                _sincronizando = false;
            }
        }

        /// <summary>
        /// Exceptions are caught and logged here, per emitter, so one emitter's failure does not
        /// keep the later emitters in the loop from syncing.
        /// </summary>
        private async Task SincronizarAsync(Emitente emitente)
        {
            try
            {
                Configuracao configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

                if (!configuracao.Geral.GalsazaProValido)
                {
                    return;
                }

                // The proxy is optional. The null-conditional chain yields null when there is no
                // server configuration or Geral section.
                var proxy = _configuracaoServidorRepositoryRead.Get(emitente.Id.ToString())?.Geral?.ObterProxy();
                // The client is disposed once the sales of this emitter have been sent.
                using (var api = new ApiGalsazaProService(configuracao.Geral.ApiKeyGalsazaPro.Valor, configuracao.Geral.SecretGalsazaPro.ValorDescifrado, proxy))
                {
                    GalsazaProLog.CriarLog("Iniciou sincronizacao");
                    // When AmbienteTeste.IsValid, a fixed CNPJ replaces the emitter's own in every
                    // projected sale.
                    var cnpj = AmbienteTeste.IsValid ? "94493237000103" : emitente.CpfCnpj;
                    await SincronizarVendasAsync(api, emitente.Id, cnpj);
                }
            }
            catch (Exception ex)
            {
                GalsazaProLog.CriarLog($"SincronizarAsync: {ex.Message}", true);
            }
        }

        private async Task SincronizarVendasAsync(ApiGalsazaProService api, ObjectId idEmpresa, string cnpjEmpresa)
        {
            // The specifications are nested: this company, not synced, no definitive error.
            var pendentes = _sincronizacaoRepositoryRead
                .Find(VendaSincronizacaoGalsazaProSpecifications.PorSemErroDefinitivo(
                    VendaSincronizacaoGalsazaProSpecifications.PorNaoSincronizado(
                        VendaSincronizacaoGalsazaProSpecifications.PorEmpresa(idEmpresa))))
                .ToListEmptyWhenNull();

            if (!pendentes.Any())
            {
                GalsazaProLog.CriarLog("Sem vendas para transmitir");
                return;
            }

            var vendasDto = new List<VendaGalsazaPro>();
            var vendasSync = new List<VendaSincronizacaoGalsazaPro>();
            // These caches last only for this run and hold misses too, so each user name and each
            // seller reference is looked up at most once per emitter.
            var vendedorPorUsuario = new Dictionary<string, ObjectId>();
            var codigoVendedorPorReferencia = new Dictionary<ObjectId, string>();

            foreach (var pendente in pendentes)
            {
                try
                {
                    var movimentacao = _movimentacaoRepositoryRead
                        .GetById(pendente.Referencia)
                        .To<Movimentacao>();

                    // A record whose movimentação is missing gets an error message, is saved and
                    // is skipped.
                    if (movimentacao.IsNull())
                    {
                        pendente.SetarMensagemErro("Movimentação não encontrada");
                        _sincronizacaoRepositoryWrite.Update(pendente);
                        continue;
                    }

                    // The seller comes from the user name on the first history entry. With no
                    // entries it is null, which ObterVendedorDoUsuario maps to ObjectId.Empty.
                    var nomeUsuario = movimentacao.Historicos.FirstOrDefault()?.NomeUsuario;
                    var vendedorReferencia = ObterVendedorDoUsuario(nomeUsuario, vendedorPorUsuario);
                    
                    // The seller code is resolved through a callback, so the projection only
                    // triggers a person lookup when it asks for one.
                    var venda = MovimentacaoGalsazaProProjection.MorfarParaGalsazaPro(
                        movimentacao, cnpjEmpresa, pendente.Cancelada, vendedorReferencia,
                        referencia => ObterCodigoInternoVendedor(referencia, codigoVendedorPorReferencia));

                    if (venda == null)
                    {
                        pendente.SetarMensagemErro("Erro ao converter movimentação");
                        _sincronizacaoRepositoryWrite.Update(pendente);
                        continue;
                    }

                    vendasDto.Add(venda);
                    vendasSync.Add(pendente);

                    // With 120 convertible records, batches of 50 and 50 are sent here and the
                    // last 20 after the loop. Fresh lists are made so each batch has its own
                    // records.
                    if (vendasDto.Count >= TamanhoLote)
                    {
                        await EnviarLoteAsync(api, vendasDto, vendasSync);
                        vendasDto = new List<VendaGalsazaPro>();
                        vendasSync = new List<VendaSincronizacaoGalsazaPro>();
                    }
                }
                catch (Exception ex)
                {
                    // An exception on one record is stored on that record only. The loop then goes
                    // on to the next one.
                    pendente.SetarMensagemErro(ex.Message);
                    _sincronizacaoRepositoryWrite.Update(pendente);
                }
            }

            if (vendasDto.Any())
                await EnviarLoteAsync(api, vendasDto, vendasSync);
        }

        /// <summary>
        /// An empty name gives ObjectId.Empty. A user who is not found is cached as Empty as well.
        /// </summary>
        private ObjectId ObterVendedorDoUsuario(string nomeUsuario, Dictionary<string, ObjectId> cache)
        {
            if (string.IsNullOrEmpty(nomeUsuario)) return ObjectId.Empty;

            if (cache.TryGetValue(nomeUsuario, out var cached)) return cached;

            var usuario = _usuarioRepositoryRead.PorNome(nomeUsuario);
            var vendedorReferenciaId = usuario?.PessoaReferencia ?? ObjectId.Empty;
            cache[nomeUsuario] = vendedorReferenciaId;
            return vendedorReferenciaId;
        }

        /// <summary>
        /// The code is returned as a string. For example, CodigoInterno 37 gives "37". A reference
        /// that is default or empty, a person that is not a Fisica, or a code of 0 or less gives an
        /// empty string.
        /// </summary>
        private string ObterCodigoInternoVendedor(ObjectId vendedorReferencia, Dictionary<ObjectId, string> cache)
        {
            if (vendedorReferencia.IsDefaultOrEmpty()) return string.Empty;

            if (cache.TryGetValue(vendedorReferencia, out var cached)) return cached;

            var fisica = _pessoaRepositoryRead.GetById(vendedorReferencia).To<Fisica>();
            var codigoVendedor = fisica?.Vendedor?.CodigoInterno ?? 0;

            var codigoVendedorString = codigoVendedor > 0 ? codigoVendedor.ToString() : string.Empty;
            cache[vendedorReferencia] = codigoVendedorString;
            return codigoVendedorString;
        }

        private async Task EnviarLoteAsync(
            ApiGalsazaProService api,
            List<VendaGalsazaPro> vendas,
            List<VendaSincronizacaoGalsazaPro> syncs)
        {
            try
            {
                // Whether the records are marked synced depends only on this call returning
                // without throwing. The returned counts are only logged.
                var resultado = await api.EnviarVendasAsync(vendas);

                GalsazaProLog.CriarLog(
                    $"Lote enviado: {resultado.totalReceived} recebidas, {resultado.queued} enfileiradas, {resultado.failed} falhas");

                foreach (var sync in syncs)
                {
                    sync.SetarSincronizado();
                    _sincronizacaoRepositoryWrite.Update(sync);
                }
            }
            catch (Exception ex)
            {
                GalsazaProLog.CriarLog($"Erro ao enviar lote: {ex.Message}", true);
                // The exception is classified once, and that class applies to every record in the
                // batch.
                var transitorio = ErroTransitorio(ex);
                foreach (var sync in syncs)
                {
                    if (transitorio)
                        sync.SetarMensagemErroTransitoria(ex.Message);
                    else
                        sync.SetarMensagemErro(ex.Message);
                    _sincronizacaoRepositoryWrite.Update(sync);
                }
            }
        }

        /// <summary>
        /// An exception counts as transient when it is a GalsazaProTransienteException, an
        /// HttpRequestException or a TaskCanceledException. Only the exception itself and its
        /// direct InnerException are inspected.
        /// </summary>
        private static bool ErroTransitorio(Exception e)
            => e is GalsazaProTransienteException
               || e is System.Net.Http.HttpRequestException
               || e is System.Threading.Tasks.TaskCanceledException
               || e.InnerException is System.Net.Http.HttpRequestException
               || e.InnerException is System.Threading.Tasks.TaskCanceledException;

        /// <summary>
        /// Clears the flag, ends the timer and empties the shared emitter list. Exceptions are
        /// swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                _sincronizando = false;
                _disposable?.Dispose();
                _disposable = null;
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch (Exception)
            {
            }
        }
    }
}
