/*
 * Exposes fiscal XML import over WCF. Each operation hands the raw bytes to the import application
 * service, together with the caller's identity, and returns that service's DTO unchanged. PerCall
 * mode gives every request its own instance, so the two injected fields are never shared between
 * calls even though ConcurrencyMode.Multiple is set.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ImportacaoXmlModuleService : IImportacaoXmlModuleService
    {
        private readonly IImportacaoXmlAppService _importacaoXmlAppService;
        /// <summary>
        /// Identity forwarded to the three XML operations; the product-supplier relation lookup at
        /// the end does not use it.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ImportacaoXmlModuleService(IImportacaoXmlAppService importacaoXmlAppService, IUsuarioIdentity usuarioIdentity)
        {
            _importacaoXmlAppService = importacaoXmlAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The whole document arrives as one byte array, and no parsing happens at this layer.
        /// </summary>
        public async Task<MovimentacaoDto> ObterMovimentacaoImportacaoXmlNFe(byte[] xmlNfe)
        {
            return await _importacaoXmlAppService.ObterMovimentacaoImportacaoXmlNFe(xmlNfe, _usuarioIdentity);
        }

        public async Task<ImportacaoXmlNFeDto> ObterObjetoImportacaoXmlNFe(byte[] xmlNfe)
        {
            return await _importacaoXmlAppService.ObterObjetoImportacaoXmlNFe(xmlNfe, _usuarioIdentity);
        }

        public async Task<MovimentacaoCtrcDto> ObterMovimentacaoCtrcImportacaoXml(byte[] xml)
        {
            return await _importacaoXmlAppService.ObterMovimentacaoCtrcImportacaoXml(xml, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous lookup by two reference strings, passed to the app service in the same order
        /// and without the caller identity.
        /// </summary>
        public RelacaoProdutoFornecedorDto ObterRelacaoProdutoFornecedorPorProdutoServicoEmpresaReferencia(string fornecedorReferencia, string produtoServicoEmpresaReferencia) 
            => _importacaoXmlAppService.ObterRelacaoProdutoFornecedorPorProdutoServicoEmpresaReferencia(fornecedorReferencia, produtoServicoEmpresaReferencia);
    }
}
