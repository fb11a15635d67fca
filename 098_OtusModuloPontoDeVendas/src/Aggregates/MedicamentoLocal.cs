/*
 * A controlled medicine whose stock confirmation must match a quantity authorized externally. The
 * interactive constructor passes empty component and observation lists to ProdutoLocal.
 * ConfirmarEstoque reads the entries chosen in the stock panel and compares their total with
 * QuantidadeAutorizada. Only on a match does it leave the panels and register the sale from those
 * stock entries; otherwise it shows a message and the user stays on the panel.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    /// <summary>
    /// Medicamento Controlados
    /// </summary>
    public class MedicamentoLocal : ProdutoLocal
    {
        /// <summary>
        /// Instances built from an ItemDto never set QuantidadeAutorizada, so it stays 0.
        /// </summary>
        public MedicamentoLocal(ItemDto itemDto, ProdutoEmpresa produtoEmpresa) : base(itemDto, produtoEmpresa)
        {
        }

        public MedicamentoLocal(Seletor<IPainel> seletor, ProdutoEmpresa produtoEmpresa, string informacao, bool permitirEstoqueNegativo, Impressora impressora, decimal quantidadeAutorizada)
            : base(
                  seletor
                  , produtoEmpresa
                  , informacao
                  , permitirEstoqueNegativo
                  , impressora
                  , Enumerable.Empty<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ComponenteBase>()
                  , Enumerable.Empty<ObservacaoViewModel>()
                  )
        {
            QuantidadeAutorizada = quantidadeAutorizada;
        }

        /// <summary>
        /// Quantidade que foi autorizada por um webservice externo, no caso de Farmácia Popular ou Controlados.ONLINE
        /// </summary>
        public decimal QuantidadeAutorizada { get; }

        public override void ConfirmarEstoque()
        {
            // Takes the first stock-list field of the stock panel and keeps only the entries with
            // a positive quantity, so rows left at zero neither count nor reach the sale.
            var itemEstoques = Seletor.Get<PainelEstoque>().Campos.FirstOrDefault(x => x is ItemInteracaoListaEstoque).To<ItemInteracaoListaEstoque>().Valor.Itens.Where(c => c.Quantidade > 0).Select(z => z.Obter()).ToList();
            var qtd = itemEstoques.Sum(x => x.Quantidade);

            // The check is an exact decimal equality: with 2 authorized, picking 1 and 1 passes,
            // while picking 3, or 1.5 and 0.5 when 2.5 is authorized, stops here.
            if (qtd != QuantidadeAutorizada)
            {
                DialogoFactory.MostrarDialogoConfirma($"A quantidade informada '{qtd}' não corresponde a quantidade autorizada '{QuantidadeAutorizada}'");
                return;
            }

            // Navigation is unwound before Vender runs, and only after the quantity check has
            // passed.
            Seletor.VoltarTudo();

            // The cast holds for both constructors, which always take a ProdutoEmpresa.
            Vender(((ProdutoEmpresa)ProdutoServicoEmpresa).Estoque.Criar(itemEstoques));
        }
    }
}
