/*
 * Declares the mobile fuel station API contract. Every method is asynchronous and wraps its result
 * in ApiData, covering nozzle and fueling listings, fiscal document emission returning an
 * Impressao, email sending, and Importar and Retornar calls that take only a fueling id.
 */
using MelriRa.Application.Main.Dto.Auxiliares.PostoMobile;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IPostoCombustivelMobileAppService
    {
        Task<ApiData<IEnumerable<BicoMobileDto>>> ObterBicos(IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<AbastecimentoMobileDto>>> ObterAbastecimentos(string numeroBico, string codigoFrentista, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao>> EmitirDocumentoFiscal(string order, string numeroCaixa, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> EnviarEmail(string envioEmail, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> Importar(string idAbastecimento);
        Task<ApiData<bool>> Retornar(string idAbastecimento);
    }
}
