/*
 * Holds one purchased product's row while its sale price is being set. It works out the cost base
 * from configuration: the table cost, or the average cost when that mode is on and the average is
 * nonzero. It keeps the sale price and the gross margin over cost in step, since each setter's
 * callback assigns the other. It also compares the current table cost with the first earlier entry
 * in the cost history to choose an arrow, a colour and a tooltip. FinalizarItem writes the rounded
 * price back into the product DTO and flags rows to highlight.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using FontAwesome.WPF;
using Otus.Infraestrutura.Models.DadosSistema;
using ProdutoServicoEmpresaDto = MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra
{
    public class CompraFormacaoPrecoVendaItem : BindableBase
    {
        public string Id { get; set; }
        public DateTime DataHora { get; set; }
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; set; }
        /// <summary>
        /// Average-cost mode with ValorCustoMedio 0 and table cost 10 gives 10. With
        /// ValorCustoMedio 12 it gives 12. Any null along the chain counts as zero.
        /// </summary>
        public decimal Custo
            =>
            ConfiguracaoDto.Entrada.CustoBaseFormacaoPrecoVenda.Valor == (int) TipoCusto.CustoTabela
                ? ProdutoServicoEmpresa?.Preco?.Custo?.Valor ?? decimal.Zero
                : (ProdutoServicoEmpresa?.ProdutoEmpresa?.ValorCustoMedio ?? decimal.Zero) == decimal.Zero
                    ? ProdutoServicoEmpresa?.Preco?.Custo?.Valor ?? decimal.Zero
                    : ProdutoServicoEmpresa?.ProdutoEmpresa?.ValorCustoMedio ?? decimal.Zero;

        /// <summary>
        /// The label follows the same branch choice as Custo, so "Médio:" appears only when the
        /// average cost is actually used.
        /// </summary>
        public string DescricaoCusto
            =>
            ConfiguracaoDto.Entrada.CustoBaseFormacaoPrecoVenda.Valor == (int) TipoCusto.CustoTabela
                ? "Custo:"
                : (ProdutoServicoEmpresa?.ProdutoEmpresa?.ValorCustoMedio ?? decimal.Zero) == decimal.Zero
                    ? "Custo:"
                    : "Médio:";

        /// <summary>
        /// Raised when the selected pricing index changes. An index whose Markup is MarkupDtoNull
        /// reads as gross profit, and any other reads as markup. A null argument leaves TipoCalculo
        /// as it was.
        /// </summary>
        private void IndicesCalculoPrecoDeVendaOnAlterouItemSelecionadoEvent(object sender,
            AlteracaoPrecoDto alteracaoPrecoDto)
        {
            if (HelperObject.IsNotNull(alteracaoPrecoDto))
                TipoCalculo = alteracaoPrecoDto.Markup is MarkupDtoNull ? "Lucro bruto" : "Markup";
        }

        public decimal PrecoVenda
        {
            get { return GetProperty(() => PrecoVenda); }
            set
            {
                SetProperty(() => PrecoVenda, value, () =>
                {
                    if (!HelperObject.IsNotNull(ProdutoServicoEmpresa)) return;
                    // This repeats Custo's selection but without its null fallbacks, so only a
                    // missing ProdutoServicoEmpresa is caught by the guard above.
                    var custo = ConfiguracaoDto.Entrada.CustoBaseFormacaoPrecoVenda.Valor == (int) TipoCusto.CustoTabela
                        ? ProdutoServicoEmpresa.Preco.Custo.Valor
                        : ProdutoServicoEmpresa.ProdutoEmpresa.ValorCustoMedio == decimal.Zero
                            ? ProdutoServicoEmpresa.Preco.Custo.Valor
                            : ProdutoServicoEmpresa.ProdutoEmpresa.ValorCustoMedio;

                    // A cost of 10 and a price of 15 give (15-10)*100/10 = 50. A zero or negative
                    // cost gives 0 instead of dividing.
                    PercentualLucroBrutoRelacaoCusto = custo > decimal.Zero
                        ? (PrecoVenda - custo)*100/custo
                        : decimal.Zero;
                });
            }
        }

        public decimal PercentualLucroBrutoRelacaoCusto
        {
            get { return GetProperty(() => PercentualLucroBrutoRelacaoCusto); }
            set
            {
                SetProperty(() => PercentualLucroBrutoRelacaoCusto, value, () =>
                {
                    // Uses the same cost base as the PrecoVenda setter, so converting back and
                    // forth uses one cost.
                    var custo = ConfiguracaoDto.Entrada.CustoBaseFormacaoPrecoVenda.Valor ==
                                (int) TipoCusto.CustoTabela
                        ? ProdutoServicoEmpresa.Preco.Custo.Valor
                        : ProdutoServicoEmpresa.ProdutoEmpresa.ValorCustoMedio == decimal.Zero
                            ? ProdutoServicoEmpresa.Preco.Custo.Valor
                            : ProdutoServicoEmpresa.ProdutoEmpresa.ValorCustoMedio;

                    // The inverse of the margin formula: a cost of 10 at 50 gives 10*50/100+10 =
                    // 15. A negative percentage or a non-positive cost leaves the price untouched.
                    // Assigning PrecoVenda here runs its callback, which recomputes the percentage
                    // from the new price.
                    if (custo > decimal.Zero && value >= decimal.Zero)
                        PrecoVenda = custo*value/100 + custo;
                });
            }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public Lista<AlteracaoPrecoDto> IndicesCalculoPrecoDeVenda
        {
            get { return GetProperty(() => IndicesCalculoPrecoDeVenda); }
            set
            {
                SetProperty(() => IndicesCalculoPrecoDeVenda, value,
                    () =>
                    {
                        // Removing the handler before adding it keeps this list from holding the
                        // same handler twice.
                        if (IndicesCalculoPrecoDeVenda == null) return;
                        IndicesCalculoPrecoDeVenda.AlterouItemSelecionadoEvent -=
                            IndicesCalculoPrecoDeVendaOnAlterouItemSelecionadoEvent;
                        IndicesCalculoPrecoDeVenda.AlterouItemSelecionadoEvent +=
                            IndicesCalculoPrecoDeVendaOnAlterouItemSelecionadoEvent;
                    });
            }
        }

        public Lista<PrecoHistoricoDto> PrecosCustoHistorico { get; set; }

        public string TipoCalculo
        {
            get { return GetProperty(() => TipoCalculo); }
            set { SetProperty(() => TipoCalculo, value); }
        }

        /// <summary>
        /// Restores the sale price stored in the DTO, and through the setter recomputes the margin.
        /// </summary>
        public void UsarPrecoAnterior()
        {
            PrecoVenda = ProdutoServicoEmpresa.Preco.Venda.Valor;
        }

        public void FinalizarItem()
        {
            // Must run before the DTO's sale price is overwritten below, or the comparison would
            // always see equal values. Products included today are highlighted even when their
            // price is unchanged.
            Destacar = ProdutoServicoEmpresa.Preco.Venda.Valor != PrecoVenda ||
                       ProdutoServicoEmpresa.ProdutoServico.DataInclusao.Date.Equals(DateTime.Today.Date);

            // Rounds to the configured number of decimal places for unit values.
            ProdutoServicoEmpresa.Preco.Venda.Valor =
                HelperDecimal.Arredondar(PrecoVenda, ConfiguracaoDto.Geral.CasasDecimaisValorUnitario.Valor);
        }

        public void SetarPrecoVenda(decimal preco)
        {
            PrecoVenda = preco;
        }

        public bool Destacar { get; set; }

        public FontAwesomeIcon SituacaoPrecoCusto
        {
            get
            {
                // Takes the first history entry, in list order, dated before DataHora. A cost that
                // is now higher than that entry shows an up arrow. With no history, a positive
                // cost compares against 0 and shows up.
                if ((PrecosCustoHistorico?.Itens?.FirstOrDefault(x => x.Data < DataHora)?.Preco ?? decimal.Zero) <
                    (ProdutoServicoEmpresa?.Preco?.Custo?.Valor ?? decimal.Zero))
                {
                    return FontAwesomeIcon.ArrowUp;
                }
                if ((PrecosCustoHistorico?.Itens?.FirstOrDefault(x => x.Data < DataHora)?.Preco ?? decimal.Zero) >
                    (ProdutoServicoEmpresa?.Preco?.Custo?.Valor ?? decimal.Zero))
                {
                    return FontAwesomeIcon.ArrowDown;
                }
                return FontAwesomeIcon.None;
            }
        }

        public string CorSituacaoPrecoCusto
        {
            get
            {
                // Red when the cost rose. Green otherwise, including when it is equal.
                if ((PrecosCustoHistorico?.Itens?.FirstOrDefault(x => x.Data < DataHora)?.Preco ?? decimal.Zero) <
                    (ProdutoServicoEmpresa?.Preco?.Custo?.Valor ?? decimal.Zero))
                {
                    return "#d91b11";
                }
                return "#159c0e";
            }
        }

        public string TooltipSituacaoPrecoCusto
        {
            get
            {
                // Equal costs give an empty tooltip, matching the None icon.
                if ((PrecosCustoHistorico?.Itens?.FirstOrDefault(x => x.Data < DataHora)?.Preco ?? decimal.Zero) <
                    (ProdutoServicoEmpresa?.Preco?.Custo?.Valor ?? decimal.Zero))
                {
                    return "Custo maior em relação ao anterior";
                }
                if ((PrecosCustoHistorico?.Itens?.FirstOrDefault(x => x.Data < DataHora)?.Preco ?? decimal.Zero) >
                    (ProdutoServicoEmpresa?.Preco?.Custo?.Valor ?? decimal.Zero))
                {
                    return "Custo menor em relação ao anterior";
                }
                return string.Empty;
            }
        }
    }
}
