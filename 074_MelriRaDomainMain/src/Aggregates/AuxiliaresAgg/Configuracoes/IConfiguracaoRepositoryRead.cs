/*
 * Read contract over Configuracao that extends the generic IRepositoryRead with lookups keyed
 * either by the caller's IUsuarioIdentity or by a company string. Most members return one e-mail
 * configuration per document kind, nearly all as Tasks. A generic ObterConfiguracao picks a
 * configuration by type arguments, and a delegate overload lets the caller choose which Selecao of
 * the Configuracao supplies the e-mail settings.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Threading.Tasks;
using System;
using Configuracao = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Configuracao;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public interface IConfiguracaoRepositoryRead : IRepositoryRead<Configuracao>
    {
        /// <summary>
        /// The same record is reachable through two keys: the current user's identity or a company
        /// reference string.
        /// </summary>
        Configuracao Get(IUsuarioIdentity usuarioIdentity);
        Configuracao Get(string empresaReferencia);

        #region Métodos para a Matriz
        /// <summary>
        /// The synchronous default e-mail settings, with one overload taking the user identity and
        /// one taking the company id.
        /// </summary>
        ConfiguracaoEmailDefault ObterConfiguracaoEmail(IUsuarioIdentity usuarioIdentity);
        ConfiguracaoEmailDefault ObterConfiguracaoEmail(string idEmpresa);


        Task<ConfiguracaoEmailRecibo> ObterConfiguracaoEmailRecibo(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailComprovanteEntrega> ObterConfiguracaoEmailComprovanteEntrega(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailBoleto> ObterConfiguracaoEmailBoleto(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDav> ObterConfiguracaoEmailDav(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDavOs> ObterConfiguracaoEmailDavOs(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailOrcamento> ObterConfiguracaoEmailOrcamento(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailNfe> ObterConfiguracaoEmailNfe(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// NF-e and cancelled NF-e share the ConfiguracaoEmailNfe type, so only the method called
        /// tells them apart; the CT-e, SAT and NFS-e pairs work the same way.
        /// </summary>
        Task<ConfiguracaoEmailNfe> ObterConfiguracaoEmailNfeCancelada(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailPedidoCompra> ObterConfiguracaoEmailPedidoCompra(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailCotacao> ObterConfiguracaoEmailCotacao(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailCobrancaInadimplente> ObterConfiguracaoEmailCobrancaInadimplente(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailCobrancaAdimplente> ObterConfiguracaoEmailCobrancaAdimplente(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailCte> ObterConfiguracaoEmailCte(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailCte> ObterConfiguracaoEmailCteCancelado(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailMdfe> ObterConfiguracaoEmailMdfe(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Generic lookup by company string with no Task and no identity overload; TResult must be
        /// a reference type.
        /// </summary>
        TResult ObterConfiguracao<T, TResult>(string empresaReferencia) where TResult : class;
        Task<ConfiguracaoEmailCce> ObterConfiguracaoEmailCce(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailSat> ObterConfiguracaoEmailSat(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailSat> ObterConfiguracaoEmailSatCancelado(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailNfse> ObterConfiguracaoEmailNfse(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailNfse> ObterConfiguracaoEmailNfseCancelada(IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes the EstoqueFisico that becomes the default physical stock and returns nothing.
        /// </summary>
        void AtualizarEstoqueFisicoPadrao(EstoqueFisico estoqueFisico);
        #endregion

        /// <summary>
        /// The caller's delegate maps the loaded Configuracao to the Selecao that drives the
        /// returned ConfiguracaoEmail.
        /// </summary>
        Task<ConfiguracaoEmail> ObterConfiguracaoEmail(string idEmpresa, Func<Configuracao, Selecao> funcConfiguracaoModeloEmail);
    }
}
