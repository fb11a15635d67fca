/*
 * Declares a per-company iFood integration service keyed by idEmpresa. It hands out three API
 * helper objects for a company and keeps two boolean flags per company through get/set pairs.
 * AtualizarConfiguracao works by company id alone. PreencherRepositorios receives the read and
 * write repositories the implementation depends on. A caller-supplied monitoring Thread is
 * attached per company, and IsMonitoring reports on it.
 */
using System.Threading;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IIfoodService
    {
        ApiIfoodService GetApiService(string idEmpresa);
        ApiIfoodServiceMenu GetApiServiceMenu(string idEmpresa);
        ApiIfoodRemapeamento GetRemapeamento(string idEmpresa);
        /// <summary>
        /// GetRestauranteAberto and GetFechadoManualmente are two separate flags, each with its own
        /// setter. Changing one through this interface does not touch the other.
        /// </summary>
        bool GetRestauranteAberto(string idEmpresa);
        void SetRestauranteAberto(string idEmpresa, bool restauranteAberto);
        void AtualizarConfiguracao(string idEmpresa);
        bool GetFechadoManualmente(string idEmpresa);
        void SetFechadoManualmente(string idEmpresa, bool fechadoManualmente);
        /// <summary>
        /// Read and write access come in as separate parameters for Configuracao, IfoodOptionGroup,
        /// IfoodItemEnviado and IfoodOptionGroupMenuRapido. ObservacaoRestaurante,
        /// PredefinicaoMenuRapido and the two configuration repositories are read-only here.
        /// </summary>
        void PreencherRepositorios(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
            IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
            IRepositoryRead<IfoodOptionGroup> ifoodOptionGroupRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroup> ifoodOptionGroupRepositoryWrite,
            IRepositoryRead<IfoodItemEnviado> ifoodItemEnviadoRepositoryRead,
            IRepositoryBaseWrite<IfoodItemEnviado> ifoodItemEnviadoRepositoryWrite,
            IRepositoryRead<PredefinicaoMenuRapido> predefinicaoMenuRepositoryRead,
            IRepositoryRead<IfoodOptionGroupMenuRapido> ifoodOptionGroupMenuRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> ifoodOptionGroupMenuRepositoryWrite);
        /// <summary>
        /// SetarThread takes an existing Thread rather than creating one, so the caller controls
        /// how it is constructed and started.
        /// </summary>
        void SetarThread(Thread monitoring, string idEmpresa);
        bool IsMonitoring(string idEmpresa);
    }
}
