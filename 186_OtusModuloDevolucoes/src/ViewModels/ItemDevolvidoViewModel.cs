/*
 * Binds one returned line of a sale return to the UI and converts it back to an ItemDevolucaoDto.
 * It mirrors ItemDevolvidoDavViewModel but has no cancellation, and the starting
 * QuantidadeDevolver is read from the returned stock. The sold stock is cloned into EstoqueVenda.
 * When the sale stock is real, a stock type view model feeds its Dto and quantity back through a
 * callback. ObterDto writes the edited quantity into EstoqueDevolvido before building the Dto.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;


namespace Otus.Modulo.Devolucoes.ViewModels
{
    public class ItemDevolvidoViewModel : BindableBase
    {
        /// <summary>
        /// Set once from the sold quantity; nothing in this class enforces it as a limit.
        /// </summary>
        public decimal QuantidadeMaxima
        {
            get { return GetProperty(() => QuantidadeMaxima); }
            set { SetProperty(() => QuantidadeMaxima, value); }
        }

        public string ProdutoServicoEmpresaReferencia
        {
            get { return GetProperty(() => ProdutoServicoEmpresaReferencia); }
            set { SetProperty(() => ProdutoServicoEmpresaReferencia, value); }
        }

        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string Unidade
        {
            get { return GetProperty(() => Unidade); }
            set { SetProperty(() => Unidade, value); }
        }

        public decimal QuantidadeDevolver
        {
            get { return GetProperty(() => QuantidadeDevolver); }
            set { SetProperty(() => QuantidadeDevolver, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public decimal PrecoUnitario
        {
            get { return GetProperty(() => PrecoUnitario); }
            set { SetProperty(() => PrecoUnitario, value); }
        }

        public decimal PrecoUnitarioGerarCredito
        {
            get { return GetProperty(() => PrecoUnitarioGerarCredito); } 
            set { SetProperty(() => PrecoUnitarioGerarCredito, value); }
        }

        public EstoqueDto EstoqueVenda { get; set; }

        public EstoqueDto EstoqueDevolvido { get; set; }

        public TipoEstoqueBaseViewModel TipoEstoque { get; set; }

        public int NumeroItem { get; set; }

        public long NumeroDocumento
        {
            get { return GetProperty(() => NumeroDocumento); }
            set { SetProperty(() => NumeroDocumento, value); }
        }

        public string MovimentacaoReferencia
        {
            get { return GetProperty(() => MovimentacaoReferencia); }
            set { SetProperty(() => MovimentacaoReferencia, value); }
        }

        /// <summary>
        /// True only for a credit price above zero.
        /// </summary>
        public bool PossuiPrecoBruto => PrecoUnitarioGerarCredito > decimal.Zero;

        /// <summary>
        /// Reads EstoqueDevolvido.Quantidade: a price of 5 with a returned quantity of 4 gives 20.
        /// An edit to QuantidadeDevolver only shows here after ObterDto copies it into the stock
        /// object.
        /// </summary>
        public decimal Total => PrecoUnitario * EstoqueDevolvido.Quantidade;

        /// <summary>
        /// Lowercased Descricao and Codigo, joined by a space and passed through RemoveDiacritics,
        /// for text matching.
        /// </summary>
        public string ToText => HelperString.RemoveDiacritics($"{Descricao} {Codigo}").ToLower();

        

        public ItemDevolvidoViewModel()
        {
        }

        public ItemDevolvidoViewModel(string produtoServicoEmpresaReferencia, string codigo, string descricao, string unidade,
            decimal precoUnitario, int numeroItem, EstoqueDto estoque, EstoqueDto estoqueDevolvido,
            decimal precoUnitarioGerarCredito, long numeroDocumento, string movimentacaoReferencia)
        {
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            Codigo = codigo;
            Descricao = descricao;
            Unidade = unidade;
            // The starting amount to return equals the returned stock's own quantity, so the two
            // agree when the item is built.
            QuantidadeDevolver = estoqueDevolvido.Quantidade;
            Quantidade = estoque.Quantidade;
            PrecoUnitario = precoUnitario;
            // Deep copy, so changes made through EstoqueVenda leave the caller's estoque
            // untouched; estoqueDevolvido stays shared by reference.
            EstoqueVenda = NClone.Clone.ObjectGraph(estoque);
            NumeroItem = numeroItem;
            EstoqueDevolvido = estoqueDevolvido;
            QuantidadeMaxima = EstoqueVenda.Quantidade;

            // A null or EstoqueDtoNull sale stock means no stock type view model is built; the
            // following calls are null-conditional for this case.
            TipoEstoque = HelperObject.IsNull(EstoqueVenda) || HelperObject.Is<EstoqueDtoNull>(EstoqueVenda) ? 
                null : new TipoEstoqueSaidaViewModel(estoqueDevolvido, EstoqueVenda).ObterTipoEstoque().ViewModelBase;

            // Whenever the stock type sets a quantity, this replaces EstoqueDevolvido with the
            // stock type's Dto and syncs QuantidadeDevolver to that Dto's quantity.
            TipoEstoque?.ActionSetarQuantidade(() =>
            {
                EstoqueDevolvido = TipoEstoque.Dto;
                QuantidadeDevolver = TipoEstoque.Dto.Quantidade;
            });

            TipoEstoque?.ProjectedAsViewModel();

            PrecoUnitarioGerarCredito = precoUnitarioGerarCredito;

            MovimentacaoReferencia = movimentacaoReferencia;
            NumeroDocumento = numeroDocumento;
        }

        public ItemDevolucaoDto ObterDto()
        {
            // Changes the shared EstoqueDevolvido in place; the returned Dto holds that same
            // instance.
            EstoqueDevolvido.Quantidade = QuantidadeDevolver;

            return new ItemDevolucaoDto
            {
                Estoque = EstoqueDevolvido,
                NumeroItem = NumeroItem,
                Descricao = Descricao,
                Codigo = Codigo,
                ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresaReferencia,
                MovimentacaoReferencia = MovimentacaoReferencia,
                NumeroDocumento = NumeroDocumento,
                PrecoUnitario = PrecoUnitario,
                PrecoUnitarioGerarCredito = PrecoUnitarioGerarCredito
            };
        }
    }
}
