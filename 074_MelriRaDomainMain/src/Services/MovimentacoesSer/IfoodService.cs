/*
 * Keeps one iFood API client per company id, plus a separate menu client per company, and builds
 * each one lazily from repositories handed in through PreencherRepositorios. GetApiService looks
 * up the company's wrapper in a concurrent dictionary. On a miss it builds an ApiIfoodService from
 * that company's configuration and server configuration, then caches it. AtualizarConfiguracao
 * discards the cached menu client and swaps a freshly built ApiIfoodService into the existing
 * wrapper, so the same wrapper object stays cached. The status and thread accessors only touch a
 * wrapper that already exists and never create one.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    /// <summary>
    /// Holds no repositories until PreencherRepositorios runs, so that call must come before any
    /// client is requested, because creating a client reads configuration through those fields.
    /// </summary>
    [DoNotVirtualize]
    public class IfoodService : IIfoodService
    {
        /// <summary>
        /// Company id to wrapper around the current ApiIfoodService; the wrapper also carries the
        /// open, manual-close and polling state read by the accessors below.
        /// </summary>
        private readonly ConcurrentDictionary<string, ApiIfoodServiceEmpresa> _apiIfoodByEmpresa;
        /// <summary>
        /// Menu clients are cached apart from the wrappers and are removed, not rebuilt, on
        /// refresh, so the next GetApiServiceMenu call builds a new one.
        /// </summary>
        private readonly ConcurrentDictionary<string, ApiIfoodServiceMenu> _apiIfoodMenusByEmpresa;
        private IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private IRepositoryRead<ObservacaoRestaurante> _observacaoRestauranteRepositoryRead;
        private IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
        private IRepositoryRead<IfoodOptionGroup> _ifoodOptionGroupRepositoryRead;
        private IRepositoryBaseWrite<IfoodOptionGroup> _ifoodOptionGroupRepositoryWrite;
        private IRepositoryRead<IfoodItemEnviado> _ifoodItemEnviadoRepositoryRead;
        private IRepositoryBaseWrite<IfoodItemEnviado> _ifoodItemEnviadoRepositoryWrite;

        private IRepositoryRead<PredefinicaoMenuRapido> _predefinicaoMenuRepositoryRead;
        private IRepositoryRead<IfoodOptionGroupMenuRapido> _ifoodOptionGroupMenuRepositoryRead;
        private IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> _ifoodOptionGroupMenuRepositoryWrite;

        /// <summary>
        /// Only the caches are created here; every repository field stays null until
        /// PreencherRepositorios assigns it.
        /// </summary>
        public IfoodService()
        {
            _apiIfoodByEmpresa = new ConcurrentDictionary<string, ApiIfoodServiceEmpresa>();
            _apiIfoodMenusByEmpresa = new ConcurrentDictionary<string, ApiIfoodServiceMenu>();
        }

        /// <summary>
        /// Clients built before a later call keep the repository objects they received at
        /// construction; only clients created afterwards get the new ones.
        /// </summary>
        public void PreencherRepositorios(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, 
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
            IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
            IRepositoryRead<IfoodOptionGroup> ifoodOptionGroupRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroup> ifoodOptionGroupRepositoryWrite,
            IRepositoryRead<IfoodItemEnviado> ifoodItemEnviadoRepositoryRead,
            IRepositoryBaseWrite<IfoodItemEnviado> ifoodItemEnviadoRepositoryWrite,
            IRepositoryRead<PredefinicaoMenuRapido> predefinicaoMenuRepositoryRead,
            IRepositoryRead<IfoodOptionGroupMenuRapido> ifoodOptionGroupMenuRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> ifoodOptionGroupMenuRepositoryWrite)
        {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _observacaoRestauranteRepositoryRead = observacaoRestauranteRepositoryRead;
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
            _ifoodOptionGroupRepositoryRead = ifoodOptionGroupRepositoryRead;
            _ifoodOptionGroupRepositoryWrite = ifoodOptionGroupRepositoryWrite;
            _ifoodItemEnviadoRepositoryRead = ifoodItemEnviadoRepositoryRead;
            _ifoodItemEnviadoRepositoryWrite = ifoodItemEnviadoRepositoryWrite;

            _predefinicaoMenuRepositoryRead = predefinicaoMenuRepositoryRead;
            _ifoodOptionGroupMenuRepositoryRead = ifoodOptionGroupMenuRepositoryRead;
            _ifoodOptionGroupMenuRepositoryWrite = ifoodOptionGroupMenuRepositoryWrite;
        }

        public ApiIfoodService GetApiService(string idEmpresa)
        {
            // Reuses the cached wrapper when present, returning whichever service it currently
            // holds.
            var apiIfood = GetApiServiceByEmpresa(idEmpresa);

            // A missing entry is built and cached, so the first call per company pays the
            // configuration reads.
            if (apiIfood == null) return CreateApiServiceByEmpresa(idEmpresa);

            return apiIfood.ApiService;
        }

        private ApiIfoodServiceEmpresa GetApiServiceByEmpresa(string idEmpresa)
        {
            _apiIfoodByEmpresa.TryGetValue(idEmpresa, out ApiIfoodServiceEmpresa apiIfood);

            return apiIfood;
        }

        private ApiIfoodService CreateApiServiceByEmpresa(string idEmpresa)
        {
            var apiService = CreateApiService(idEmpresa);
            var apiIfood = new ApiIfoodServiceEmpresa(apiService);
            // TryAdd returns false if another thread cached this company first; the caller still
            // gets the instance it just built, while the dictionary keeps the earlier one.
            _apiIfoodByEmpresa.TryAdd(idEmpresa, apiIfood);

            return apiService;
        }

        private ApiIfoodService CreateApiService(string idEmpresa)
        {
            // Company configuration and server configuration are read once, at construction; later
            // changes reach the client only through AtualizarConfiguracao.
            return new ApiIfoodService(_observacaoRestauranteRepositoryRead,
                _configuracaoRepositoryWrite,
                _ifoodOptionGroupRepositoryRead,
                _ifoodOptionGroupRepositoryWrite,
                _ifoodItemEnviadoRepositoryRead,
                _ifoodItemEnviadoRepositoryWrite,
                _configuracaoRepositoryRead.Get(idEmpresa),
                _configuracaoServidorRepositoryRead.Get(idEmpresa));
        }

        public void AtualizarConfiguracao(string idEmpresa)
        {
            // The removed menu client is not used; removing it forces the next menu request to
            // read the current configuration.
            _apiIfoodMenusByEmpresa.TryRemove(idEmpresa, out ApiIfoodServiceMenu apiIfoodMenu);

            var apiIfood = GetApiServiceByEmpresa(idEmpresa);

            // With no wrapper yet nothing is built here, since the first GetApiService call will
            // read the current configuration anyway.
            if (apiIfood != null) apiIfood.TrocarApiService(CreateApiService(idEmpresa));
        }

        public ApiIfoodRemapeamento GetRemapeamento(string idEmpresa)
        {
            // May create and cache the main client as a side effect; a new ApiIfoodRemapeamento is
            // built on every call and is not cached.
            var service = GetApiService(idEmpresa);

            return new ApiIfoodRemapeamento(service.GetApi(), service.GetMerchantId(),
                _ifoodOptionGroupRepositoryRead,
                _ifoodOptionGroupRepositoryWrite,
                _ifoodOptionGroupMenuRepositoryRead,
                _ifoodOptionGroupMenuRepositoryWrite);
        }

        public ApiIfoodServiceMenu GetApiServiceMenu(string idEmpresa)
        {
            // A hit returns the cached menu client unchanged, even if its configuration is stale
            // until AtualizarConfiguracao removes it.
            if (!_apiIfoodMenusByEmpresa.TryGetValue(idEmpresa, out ApiIfoodServiceMenu apiIfood))
            {
                return CreateApiServiceMenu(idEmpresa);
            }

            return apiIfood;    
        }

        private ApiIfoodServiceMenu CreateApiServiceMenu(string idEmpresa)
        {
            var apiIfood = new ApiIfoodServiceMenu(_predefinicaoMenuRepositoryRead,
                                                   _configuracaoRepositoryWrite,
                                                   _ifoodOptionGroupMenuRepositoryRead,
                                                   _ifoodOptionGroupMenuRepositoryWrite,
                                                   _ifoodItemEnviadoRepositoryRead,
                                                   _ifoodItemEnviadoRepositoryWrite,
                                                   _configuracaoRepositoryRead.Get(idEmpresa),
                                                   _configuracaoServidorRepositoryRead.Get(idEmpresa));

            // If another thread added first, TryAdd fails and the caller gets an instance that is
            // not the cached one.
            _apiIfoodMenusByEmpresa.TryAdd(idEmpresa, apiIfood);

            return apiIfood;
        }

        public bool GetRestauranteAberto(string idEmpresa)
        {
            var apiIfood = GetApiServiceByEmpresa(idEmpresa);

            // An unknown company reads as closed, and no client is created by asking.
            if (apiIfood == null) return false;

            return apiIfood.RestauranteAberto;
        }

        public void SetRestauranteAberto(string idEmpresa, bool restauranteAberto)
        {
            var apiIfood = GetApiServiceByEmpresa(idEmpresa);

            // Setting state for a company with no wrapper is silently ignored, so GetApiService
            // must have run for it first.
            if (apiIfood == null) return;

            apiIfood.SetarRestauranteAberto(restauranteAberto);
        }

        public bool GetFechadoManualmente(string idEmpresa)
        {
            var apiIfood = GetApiServiceByEmpresa(idEmpresa);

            // No wrapper means not manually closed.
            if (apiIfood == null) return false;

            return apiIfood.FechadoManualmente;
        }

        public void SetFechadoManualmente(string idEmpresa, bool fechadoManualmente)
        {
            var apiIfood = GetApiServiceByEmpresa(idEmpresa);

            // Like SetRestauranteAberto, this does nothing until a wrapper exists.
            if (apiIfood == null) return;

            apiIfood.SetarFechadoManualmente(fechadoManualmente);
        }

        /// <summary>
        /// The polling thread is stored on the wrapper, so it survives AtualizarConfiguracao
        /// swapping the inner service; with no wrapper the thread is not recorded.
        /// </summary>
        public void SetarThread(Thread threadPooling, string idEmpresa)
        {
            var apiIfood = GetApiServiceByEmpresa(idEmpresa);

            if (apiIfood == null) return;

            apiIfood.SetarThread(threadPooling);
        }

        public bool IsMonitoring(string idEmpresa)
        {
            var apiIfood = GetApiServiceByEmpresa(idEmpresa);

            // A company without a wrapper is reported as not monitoring.
            if (apiIfood == null) return false;

            return apiIfood.IsMonitoring;
        }
    }
}
