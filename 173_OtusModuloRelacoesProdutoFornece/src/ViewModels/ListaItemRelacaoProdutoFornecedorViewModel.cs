/*
 * Keeps the relation's items and a filtered search list built from them. Removing an item only
 * flags it, and each search rebuilds the visible list from the items that are not flagged.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class ListaItemRelacaoProdutoFornecedorViewModel : ListaItensNaFichaBase<ItemRelacaoProdutoFornecedorViewModel, ItemRelacaoProdutoFornecedorDto>
    {
        public ListaItemRelacaoProdutoFornecedorViewModel (IEnumerable<ItemRelacaoProdutoFornecedorDto> pessoas)
            : base(pessoas)
        {
        }

        public string ToolTipPesquisa
        {
            get
            {
                return "Aqui você pode pesquisar por:\nInício da descrição, código do fornecedor, início da descrição do fator de conversão ou CFOP";
            }
        }

        protected override ItemRelacaoProdutoFornecedorViewModel CriarItem(ItemRelacaoProdutoFornecedorDto item)
        {
            return new ItemRelacaoProdutoFornecedorViewModel(item, RemoverItemListaPesquisa);
        }

        /// <summary>
        /// Removal sets the item's Remover flag instead of deleting it, and Pesquisar skips flagged
        /// items. A null or mistyped argument makes objRemover null.
        /// </summary>
        protected override void RemoverListaPrincipal(object obj)
        {
            var objRemover = obj as ItemRelacaoProdutoFornecedorViewModel;
            objRemover.Item.Remover = true;
        }

        public override void Pesquisar(string informacao)
        {
            base.Pesquisar(informacao);

            // Only the description and supplier-code tests use this accent-stripped lowercase
            // text. The CFOP test compares the raw input, so "5102" matches only CFOP code 5102
            // exactly.
            var informacaoPesquisa = informacao.RemoveDiacritics().ToLower();

            /* Pesquisa itens que não estão removidos */
            var x = Itens.Where(
                i => !i.Remover && (i.ProdutoServicoEmpresa.ProdutoServico.Descricao.RemoveDiacritics().ToLower().Contains(informacaoPesquisa)
                || i.CodigoFornecedor.RemoveDiacritics().ToLower().StartsWith(informacaoPesquisa)
                || i.FatorConversao.Descricao.StartsWith(informacaoPesquisa)
                || i.OperacaoFiscal.Cfop.Codigo.ToString() == informacao));

            // Matches are sorted by product description and wrapped through CriarItem, so each
            // result gets the same remove callback as the other list items.
            AdicionarListaPesquisa(x.OrderBy(a => a.ProdutoServicoEmpresa.ProdutoServico.Descricao).Select(CriarItem));
        }
    }
}
