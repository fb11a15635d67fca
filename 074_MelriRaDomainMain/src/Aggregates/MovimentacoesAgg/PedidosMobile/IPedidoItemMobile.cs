/*
 * Contract for a mobile order item. PreencherDependencias receives the PedidoMobile with
 * ProdutoServicoEmpresa and TabelaPreco collections, while CriarItem and CriarDetDto turn the item
 * into an IItem for a TipoMovimentacao or into a DetDto.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public interface IPedidoItemMobile
    {
        decimal DescontoDigitado { get; }
        decimal Total { get; }

        /// <summary>
        /// Returns an IPedidoItemMobile, so the call can be chained; the contract does not say
        /// whether the same instance comes back.
        /// </summary>
        IPedidoItemMobile PreencherDependencias(PedidoMobile pedidoMobile,
            IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa, IEnumerable<TabelaPreco> tabelasPreco);

        IItem CriarItem(PedidoMobile pedidoMobile, TipoMovimentacao tipoMovimentacao);
        /// <summary>
        /// The item number comes from the caller, so numbering across items is left to whoever
        /// loops over them.
        /// </summary>
        DetDto CriarDetDto(PedidoMobile pedidoMobile, int numeroItem);
    }
}
