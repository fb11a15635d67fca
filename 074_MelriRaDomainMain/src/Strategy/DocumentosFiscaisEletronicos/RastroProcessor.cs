/*
 * A product item's stock movement is turned into one traceability facade. Each lot entry with
 * positive quantity becomes a RastroStrategy. The inherited Lista then holds those strategies, and
 * ObterResultado gathers their item facades into a single array for the RastroFacadeFactory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class RastroProcessor : Processor<IItemDocumentoFiscalProduto, IRastroFacade, IRastroItemFacade>
    {
        public RastroProcessor(IItemDocumentoFiscalProduto item)
            : base(item)
        {
        }

        protected override void AdicionarEstrategias(IItemDocumentoFiscalProduto item)
        {
            // If the movement is not an EstoqueBaseMovimentacao, estoque comes back null and no
            // strategies are added.
            var estoque = item.EstoqueMovimentacao.To<EstoqueBaseMovimentacao>();

            if (estoque.IsNull())
                return;

            foreach (var rastro in estoque.Itens.OfType<IItemEstoqueLote>())
            {
                // Lots with zero or negative quantity are left out. For example, lots of 5, 0 and
                // 2 yield two strategies.
                if(rastro.Quantidade > decimal.Zero)
                    Adicionar(new RastroStrategy(rastro).Instanciar());
            }
        }

        /// <summary>
        /// Each strategy in Lista is asked for its item facade, and the results are passed as one
        /// array. If Lista is null, null is passed instead.
        /// </summary>
        protected override IRastroFacade ObterResultado() =>
            FluentFactory<RastroFacadeFactory>
                .Init()
                .AdicionarRastro(Lista?.Select(x => x?.Obter()).ToArray())
                .Criar();
    }
}
