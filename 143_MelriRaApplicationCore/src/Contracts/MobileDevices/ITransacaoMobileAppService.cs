/*
 * Declares the async transaction operations for mobile clients, each returning ApiData. A
 * transaction is added from an AdicionarTransacaoDto, and can be transacted, cancelled or
 * concluded. Reads return one with no arguments, one by PDV number, a status as a
 * CodigoDescricaoDto, or a TransacaoDto by id. Receipt print data is saved and retrieved through
 * two further members.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface ITransacaoMobileAppService
    {
        Task<ApiData<bool>> Transacionar(string transacaoReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes no arguments, unlike ObterTransacaoPorNumeroPdv, which narrows the lookup by a PDV
        /// number string.
        /// </summary>
        Task<ApiData<TransacaoMobileDto>> ObterTransacao();
        Task<ApiData<TransacaoMobileDto>> ObterTransacaoPorNumeroPdv(string numeroPdv);
        Task<ApiData<bool>> Cancelar(string transacaoReferencia, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> Concluir(TransacaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<string>> Adicionar(AdicionarTransacaoDto adicionarTransacaoDto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<CodigoDescricaoDto>> ObterStatus(string id);
        Task<ApiData<bool>> SalvarImpressoComprovante(ImpressoComprovanteMobileDto impressoComprovante);
        Task<ApiData<Impressao>> ObterImpressao(ObterImpressaoMobileDto obterImpressaoMobileDto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<TransacaoDto>> ObterPorIdTransacao(string id);
    }
}
