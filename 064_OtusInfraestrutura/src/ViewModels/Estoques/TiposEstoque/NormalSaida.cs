/*
 * Stock type tied to TipoEstoqueNormalSaidaViewModel; it forwards the DTO to the base and also
 * describes itself as "Normal".
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public class NormalSaida : TipoEstoque<TipoEstoqueNormalSaidaViewModel>
    {
        public NormalSaida(EstoqueDto estoqueDto) : base(estoqueDto)
        {
        }

        public override string Descricao
        {
            get { return "Normal"; }
        }
    }
}
