/*
 * Holds one product's editable sale price in a pricing list. It can reset the price to the stored
 * value, or write the edited price back while deciding whether the row should be highlighted. It
 * also follows the selection in an attached price-change list to set a label for the calculation
 * type.
 */
namespace Otus.Modulo.Composicoes.ViewModels
{
    using System;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class ComposicaoFormacaoPrecoVendaItem : BindableBase
    {
        public string Id { get; set; }
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; set; }

        /// <summary>
        /// Null selections leave TipoCalculo unchanged.
        /// </summary>
        private void
            IndicesCalculoPrecoDeVendaOnAlterouItemSelecionadoEvent(
                object sender,
                AlteracaoPrecoDto alteracaoPrecoDto)
        {
            if (HelperObject.IsNotNull(alteracaoPrecoDto))
                TipoCalculo = alteracaoPrecoDto.Markup is MarkupDtoNull ? "Lucro bruto" : "Markup";
        }

        public decimal PrecoVenda { get => GetProperty(() => PrecoVenda); set => SetProperty(() => PrecoVenda, value); }

        public Lista<AlteracaoPrecoDto> IndicesCalculoPrecoDeVenda
        {
            get => GetProperty(() => IndicesCalculoPrecoDeVenda);
            set => SetProperty(
                () => IndicesCalculoPrecoDeVenda,
                value,
                () =>
                {
                    // Removing the handler before adding it keeps a list that is assigned again
                    // from getting the handler twice.
                    if (IndicesCalculoPrecoDeVenda is null)
                        return;

                    IndicesCalculoPrecoDeVenda.AlterouItemSelecionadoEvent -=
                        IndicesCalculoPrecoDeVendaOnAlterouItemSelecionadoEvent;

                    IndicesCalculoPrecoDeVenda.AlterouItemSelecionadoEvent +=
                        IndicesCalculoPrecoDeVendaOnAlterouItemSelecionadoEvent;
                });
        }

        public Lista<PrecoHistoricoDto> PrecosCustoHistorico { get; set; }
        public string TipoCalculo { get => GetProperty(() => TipoCalculo); set => SetProperty(() => TipoCalculo, value); }

        /// <summary>
        /// Discards the edit by copying the stored sale value back into PrecoVenda.
        /// </summary>
        public void UsarPrecoAnterior()
        {
            PrecoVenda = ProdutoServicoEmpresa.Preco.Venda.Valor;
        }

        public void FinalizarItem()
        {
            // This must run before the write-back below, or the price comparison would always
            // match. For example, stored 10 and edited 12 gives true. A product included today is
            // highlighted even when its price is unchanged.
            Destacar = ProdutoServicoEmpresa.Preco.Venda.Valor != PrecoVenda ||
                       ProdutoServicoEmpresa.ProdutoServico.DataInclusao.Date.Equals(DateTime.Today.Date);

            ProdutoServicoEmpresa.Preco.Venda.Valor = PrecoVenda;
        }

        public void SetarPrecoVenda(decimal preco)
        {
            PrecoVenda = preco;
        }

        public bool Destacar { get; set; }
    }
}
