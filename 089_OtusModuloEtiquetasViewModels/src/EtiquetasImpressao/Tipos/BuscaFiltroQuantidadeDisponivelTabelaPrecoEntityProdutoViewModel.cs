/*
 * Lets the user pick one or more products from the product list view and turns them into temporary
 * label items. When UtilizarQuantidadeDisponivel is on, each item's label count scales with its
 * stock. The count is recomputed whenever the flag changes, and Limpar resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Modulo.Etiquetas.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Behavior;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Modulo.Windows.ViewModels.Base;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityProdutoViewModel : BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityViewModel<ProdutoServicoEmpresaDto>
    {
        public BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityProdutoViewModel() : base("ProdutoServicoListaView") { }

        /// <summary>
        /// The count is the truncated stock times the labels per item, so a stock of 4.9 with 2 per
        /// item gives 8. With the flag off every item gets NumeroEtiquetasPorItem.
        /// </summary>
        protected override void PreencherNumeroEtiquetasPorItem()
        {
            foreach (DadoProduto item in DadosTemporarios.Itens.OfType<DadoProduto>())
            {
                item.SetarQuantidadeEtiquetas((UtilizarQuantidadeDisponivel ? Decimal.ToInt64(item.QuantidadeEstoque) * NumeroEtiquetasPorItem : NumeroEtiquetasPorItem));
            }
        }

        public override bool UtilizarQuantidadeDisponivel
        {
            get { return GetProperty(() => UtilizarQuantidadeDisponivel); }
            set { SetProperty(() => UtilizarQuantidadeDisponivel, value, PreencherNumeroEtiquetasPorItem); }
        }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>(View, produtoServico =>
            {
                // With one product the reference shows its description, or an empty string if that
                // is null. With 3 products it shows "3 Produtos selecionados(as)".
                DescricaoReferencia = produtoServico.Count() <= 1 ? ((produtoServico.FirstOrDefault()).ProdutoServico.Descricao ?? string.Empty) : String.Format("{0} Produtos selecionados(as)", produtoServico.Count());

                // The previous selection is cleared so only the newly chosen products remain in
                // the temporary list.
                DadosTemporarios.Limpar();
                var itens = new List<ProdutoServicoEmpresaDto>(produtoServico);
                AdicionarItensTemporarios(itens);
            }, true);
        }

        public override void Limpar()
        {
            base.Limpar();
            // Turning the flag off runs the setter callback, which sets every item back to the
            // plain per-item count.
            UtilizarQuantidadeDisponivel = false;
        }
    }
}
