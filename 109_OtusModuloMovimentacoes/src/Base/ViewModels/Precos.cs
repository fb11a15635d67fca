/*
 * Extension method that picks a product's unit price for a movement. Entry purchases, transfers
 * and consumption use cost. The listed sale, manual and purchase-page types use the price chosen
 * by TipoPreco when the nature of operation is a transfer, direct billing or shipment kind.
 * Otherwise they use the movement's price table, falling back to the current sale price. Any other
 * movement type uses the current sale price.
 */
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public static class Precos
    {
        public static decimal ObterPreco(
            this ProdutoServicoEmpresaDto produtoServicoEmpresaDto, MovimentacaoDto movimentacaoDto)
        {
            switch (movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.EntradaCompra:
                case TipoMovimentacao.EntradaTransferencia:
                case TipoMovimentacao.EntradaConsumo:
                    // These entry types always price at cost, whatever the nature of operation or
                    // price table.
                    return produtoServicoEmpresaDto.Preco.Custo.Valor;
                case TipoMovimentacao.SaidaConsignacao:
                case TipoMovimentacao.SaidaVenda:
                case TipoMovimentacao.SaidaTransferenciaDevolucao:
                case TipoMovimentacao.PaginaSaidaVendaServico:
                case TipoMovimentacao.SaidaManual:
                case TipoMovimentacao.EntradaManual:
                case TipoMovimentacao.PaginaCompra:
                    // Transfer, direct billing and shipment natures are priced by TipoPreco. For
                    // example, a SaidaVenda with RemessaConserto and CustoMedio returns
                    // ProdutoEmpresa.ValorCustoMedio.
                    if (movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.TransferenciaEntradaTotal
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.TransferenciaEntradaParcial
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.TransferenciaParcialEntradaDevolucao
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.TransferenciaTotalEntradaDevolucao
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.TransferenciaSaidaTotal
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.TransferenciaSaidaParcial
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.TransferenciaParcialSaidaDevolucao
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.TransferenciaTotalSaidaDevolucao
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.FaturamentoDireto
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.RemessaNormal
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.RemessaBonificacaoBrinde
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.RemessaConserto
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.RemessaDevolucaoSimples
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.RemessaDevolucaoSuspenso
                        || movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                        TipoBaseNaturezaOperacao.RemessaEmbalagemContainer
                       )
                    {
                        // A TipoPreco that matches none of these three cases leaves the switch and
                        // continues to the price table rules below.
                        switch (movimentacaoDto.TipoPreco)
                        {
                            case TipoPrecoTransferencia.Custo:
                                return produtoServicoEmpresaDto.Preco.Custo.Valor;
                            case TipoPrecoTransferencia.CustoMedio:
                                return produtoServicoEmpresaDto.ProdutoEmpresa.ValorCustoMedio;
                            case TipoPrecoTransferencia.PrecoCompra:
                                return produtoServicoEmpresaDto.ProdutoEmpresa.ValorPrecoUltimaCompra;
                        }
                    }
                    // When TabelaPreco is the TabelaPrecoDtoNull object, the sale price is
                    // returned at once. Otherwise the table's entry is found by matching
                    // TabelaPrecoReferencia to the table Id, and a missing entry counts as 0.
                    // Example: with no entry, or an entry of 0, PrecoVendaVigente is returned;
                    // with an entry of 12.50, 12.50 is returned.
                    if (!movimentacaoDto.TabelaPreco.IsNot<TabelaPrecoDtoNull>())
                        return produtoServicoEmpresaDto.Preco.PrecoVendaVigente;

                    //se a tabelaPreco estiver nula no DTO, retorna o preço de Venda 
                    if ((produtoServicoEmpresaDto.Preco.ItensTabelaPreco.FirstOrDefault(
                        x => x.TabelaPrecoReferencia.Equals(movimentacaoDto.TabelaPreco.Id))?.Preco ?? 0) == 0)
                        //se não encontrou preço na tabela de preços da movimentação, retora o preço de venda vigente
                        return produtoServicoEmpresaDto.Preco.PrecoVendaVigente;
                    //caso contrario, retorna preço da tbaela de preço da movimentação
                    return produtoServicoEmpresaDto.Preco.ItensTabelaPreco.FirstOrDefault(
                        x => x.TabelaPrecoReferencia.Equals(movimentacaoDto.TabelaPreco.Id)).Preco;
                // Movement types outside both lists, including any other TipoMovimentacao value,
                // are priced at the current sale price.
                default:
                    return produtoServicoEmpresaDto.Preco.PrecoVendaVigente;
            }
        }
    }
}
