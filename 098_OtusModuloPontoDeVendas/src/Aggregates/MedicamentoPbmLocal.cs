/*
 * A medicine authorized through a PBM integration. It stores the authorization and passes its
 * quantity unchanged as MedicamentoLocal's authorized quantity.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class MedicamentoPbmLocal : MedicamentoLocal
    {
        /// <summary>
        /// Rebuilds the item from an ItemDto; ProdutoAutorizado stays null on this path.
        /// </summary>
        public MedicamentoPbmLocal(ItemDto itemDto, ProdutoEmpresa produtoEmpresa) : base(itemDto, produtoEmpresa)
        {
        }

        /// <summary>
        /// Unlike the Farmácia Popular item, there is no units-per-pack conversion:
        /// produtoAutorizado.Quantidade is used as is, and a null produtoAutorizado throws before
        /// the base constructor runs.
        /// </summary>
        public MedicamentoPbmLocal(Seletor<IPainel> seletor, ProdutoEmpresa produtoEmpresa, string informacao, bool permitirEstoqueNegativo, Impressora impressora, ProdutoAutorizado produtoAutorizado)
            : base(seletor, produtoEmpresa, informacao, permitirEstoqueNegativo, impressora, produtoAutorizado.Quantidade)
        {
            ProdutoAutorizado = produtoAutorizado;
        }

        /// <summary>
        /// Produto Autorizado pela Integração Pbm
        /// </summary>
        public ProdutoAutorizado ProdutoAutorizado { get; }
    }
}
