/*
 * Contract for an asynchronous lookup that returns a ProdutoServicoEmpresaDto for the given
 * codigoBarras string.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura;

namespace Otus.Modulo.ProdutosServicos.Services
{
    public interface IConsultaProdutoService
    {
        Task<ProdutoServicoEmpresaDto> Consultar(string codigoBarras);
    }
}
