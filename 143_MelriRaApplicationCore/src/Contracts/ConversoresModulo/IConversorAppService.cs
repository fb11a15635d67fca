/*
 * Declares a conversion contract with two asynchronous add operations, each returning a string;
 * only the product one also needs the acting user's IUsuarioIdentity.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.ConversoresModulo
{
    public interface IConversorAppService
    {
        Task<string> AdicionarPessoa(PessoaDto pessoaDto);
        Task<string> AdicionarProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, IUsuarioIdentity usuarioIdentity);
    }
}
