/*
 * A medicine sold under the Farmácia Popular programme. It keeps the item returned by the national
 * concentrator and converts that item's authorized quantity into sale units before handing it to
 * MedicamentoLocal. MedicamentoLocal then checks that quantity when stock is confirmed.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels;
using System.Windows;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    /// <summary>
    /// Medicamento para Farmácia Popular
    /// </summary>
    public class MedicamentoFarmaciaPopularLocal : MedicamentoLocal
    {
        /// <summary>
        /// Rebuilds the item from a saved ItemDto; ItemFarmaciaPopularDto stays null on this path.
        /// </summary>
        public MedicamentoFarmaciaPopularLocal(ItemDto itemDto, ProdutoEmpresa produtoEmpresa) : base(itemDto, produtoEmpresa)
        {
        }

        /// <summary>
        /// The authorized quantity is divided by the product's units per pack, or by 1 when Produto
        /// is null: 60 authorized units with 30 per pack give 2. A units-per-pack value of 0 makes
        /// the decimal division throw DivideByZeroException.
        /// </summary>
        public MedicamentoFarmaciaPopularLocal(Seletor<IPainel> seletor, ProdutoEmpresa produtoEmpresa, string informacao, bool permitirEstoqueNegativo, Impressora impressora, ItemFarmaciaPopularDto itemFarmaciaPopularDto)
            : base(seletor, produtoEmpresa, informacao, permitirEstoqueNegativo, impressora, itemFarmaciaPopularDto.QuantidadeAutorizada / (produtoEmpresa.Produto?.QuantidadeUnidadeFarmacotecnica ?? 1))
        {
            ItemFarmaciaPopularDto = itemFarmaciaPopularDto;
        }

        /// <summary>
        /// Item de Farmácia popular retornado pelo Concentrador Nacional Farmácia Popular
        /// </summary>
        public ItemFarmaciaPopularDto ItemFarmaciaPopularDto { get; }
    }
}
