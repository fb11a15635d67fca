/*
 * Declares the application-service contract for boletos and Shipay charges. Every member except
 * ReconciliarBoletosDePagar takes an IUsuarioIdentity, so implementations always act for a given
 * caller. Most members are asynchronous and return either DTOs or the response classes from the
 * ApiDePagar service namespaces.
 */
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IDePagarAppService
    {
        /// <summary>
        /// This is a synchronous boolean check for the given user. Together with
        /// ReconciliarBoletosDePagar, it is one of only two members that do not return a Task.
        /// </summary>
        bool ConfiguracaoValida(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Several receivables go in and a single ArquivoBoletoDto comes back. ImprimirComoImagem
        /// defaults to false, so callers that omit it get the non-image output.
        /// </summary>
        Task<ArquivoBoletoDto> CriarBoleto(IEnumerable<RecebimentoDto> boletos, IUsuarioIdentity usuarioIdentity, bool ImprimirComoImagem = false);
        Task<BoletoResponse> ObterBoleto(string idBoleto, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<BoletoDto>> SincronizarBoletos(IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<BoletoDto>> BaixarBoletos(IEnumerable<BoletoDto> boletos, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<ContasDto>> ObterBancos(IUsuarioIdentity usuarioIdentity);
        Task<BancosHomologadosResponse> ObterBancosHomologados(IUsuarioIdentity usuarioIdentity);
        Task<CreditosResponse> ObterCreditos(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Unlike every other member here, it takes no user identity and returns a plain string
        /// synchronously.
        /// </summary>
        string ReconciliarBoletosDePagar();

        //Shipay
        Task<CarteirasShipayResponse> ObterCarteirasShipay(IUsuarioIdentity usuarioIdentity);
        Task<CobrancaShipayResponse> CriarCobrancaShipay(CreateCobrancaShipay cobranca, IUsuarioIdentity usuarioIdentity);
        Task<CobrancaShipayResponse> ConsultarCobrancaShipay(string idCobranca, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// timeoutSegundos is an int count of seconds. The result has the same
        /// CobrancaShipayResponse type as the create, query, cancel and refund calls.
        /// </summary>
        Task<CobrancaShipayResponse> AguardarCobrancaShipay(string idCobranca, int timeoutSegundos, IUsuarioIdentity usuarioIdentity);
        Task<CobrancaShipayResponse> CancelarCobrancaShipay(string idCobranca, IUsuarioIdentity usuarioIdentity);
        Task<CobrancaShipayResponse> EstornarCobrancaShipay(string idCobranca, IUsuarioIdentity usuarioIdentity);
    }
}
