/*
 * Represents a product line on a fiscal document. The constructor fills the removed-component data
 * from the source product. Callers obtain the plain variant through Criar and can then attach
 * stock through ComEstoque, which also sets the line's quantity and whether the sold-stock note is
 * shown. VerificarEstoque delegates the stock check to the product's own Estoque, passing the
 * attached stock, the quantities already sold and the negative-stock setting.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Essencias;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    using Otus.Infraestrutura.Models.DadosSistema;
    using Otus.Modulo.PontoDeVendas.Aggregates;

    public class ItemDocumentoFiscalProduto : ItemDocumentoFiscal
    {
        /// <summary>
        /// Protected so that subclasses can reuse it, while outside code goes through Criar.
        /// </summary>
        protected ItemDocumentoFiscalProduto(ProdutoServicoLocal produtoServicoLocal) : base(produtoServicoLocal)
        {
            PreencherComponentesRemovidos(produtoServicoLocal);
        }

        public Estoque Estoque { get; protected set; }

        public IEnumerable<ComponenteBase> ComponentesRemovidos { get; protected set; }

        public static ItemDocumentoFiscal Criar(ProdutoServicoLocal produtoServicoLocal)
        {
            return new ItemDocumentoFiscalProduto(produtoServicoLocal);
        }

        public ItemDocumentoFiscalProduto ComEstoque(Estoque estoque)
        {
            Estoque = estoque;
            // A null stock leaves the line with quantity 0 instead of throwing.
            Quantidade = estoque?.Quantidade ?? 0;
            // The sold-stock note is hidden when the stock is null or its text is empty.
            ExibirInformacaoEstoqueVendido = string.IsNullOrEmpty(Estoque?.InformacaoEstoqueVendido) ? Visibility.Collapsed : Visibility.Visible;
            return this;
        }

        /// <summary>
        /// Requires ProdutoServicoLocal to be a ProdutoLocal, because the result of the "as" cast
        /// is dereferenced without a check. Whether a failed check throws or reports is decided
        /// inside TemEstoque.
        /// </summary>
        public void VerificarEstoque(Seletor<IPainel> seletor)
        {
            var x = ProdutoServicoLocal as ProdutoLocal;

            x.Estoque.TemEstoque(Estoque, x.ObterEstoqueVendidos(seletor), ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor);
        }

        private void PreencherComponentesRemovidos(ProdutoServicoLocal produtoServicoLocal)
        {
            HelperObject.ToDo<ProdutoLocal>(produtoServicoLocal, produto =>
            {
                ComponentesRemovidos = produto.GetComponentesRemovidos();
                // Each removed component adds an uppercased "Sem {description}" with no separator
                // between entries. For example, components "Sal" and "Cebola" give "SEM SALSEM
                // CEBOLA", and no components give an empty string.
                ComponentesRemovidosToText = ComponentesRemovidos.Aggregate<ComponenteBase, string>(string.Empty, (current, componenteRemovido) => current + string.Format("Sem {0}", componenteRemovido.ProdutoDescricao).ToUpper());
            });
        }
    }
}
