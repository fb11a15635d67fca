/*
 * Declares XML import: NF-e and CTRC documents arrive as raw byte arrays and come back as movement
 * DTOs or an import object. A supplier-product relation lookup is also included.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IImportacaoXmlAppService
    {
        Task<MovimentacaoDto> ObterMovimentacaoImportacaoXmlNFe(byte[] xmlNFe, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes the same input as ObterMovimentacaoImportacaoXmlNFe but returns an
        /// ImportacaoXmlNFeDto instead of a MovimentacaoDto.
        /// </summary>
        Task<ImportacaoXmlNFeDto> ObterObjetoImportacaoXmlNFe(byte[] xmlNFe, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoCtrcDto> ObterMovimentacaoCtrcImportacaoXml(byte[] xml, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Synchronous, with no user identity, and keyed by a supplier reference plus a product
        /// reference.
        /// </summary>
        RelacaoProdutoFornecedorDto ObterRelacaoProdutoFornecedorPorProdutoServicoEmpresaReferencia(string fornecedorReferencia, string produtoServicoEmpresaReferencia);
    }
}
