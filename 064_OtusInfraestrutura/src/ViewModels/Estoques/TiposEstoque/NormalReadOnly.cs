/*
 * Stock type tied to TipoEstoqueNormalReadOnlyViewModel; it hands the stock DTO to the base class
 * and reports "Normal" as its description.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public class NormalReadOnly : TipoEstoque<TipoEstoqueNormalReadOnlyViewModel>
    {
        public NormalReadOnly(EstoqueDto estoqueDto) : base(estoqueDto)
        {
        }

        public override string Descricao
        {
            get { return "Normal"; }
        }
    }
}
