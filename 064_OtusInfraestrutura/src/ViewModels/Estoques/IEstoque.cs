/*
 * Single setter that takes an EstoqueDto for a product's stock by company.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques
{
    public interface IEstoque
    {
        void SetarEstoqueProdutoEmpresa(EstoqueDto estoqueDto);
    }
}
