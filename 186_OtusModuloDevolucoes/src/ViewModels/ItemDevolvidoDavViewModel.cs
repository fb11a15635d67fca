/*
 * Binds one returned line of a DAV return to the UI and converts it back to an ItemDevolucaoDto.
 * The constructor clones the sold stock as EstoqueVenda and keeps the caller's returned stock as
 * EstoqueDevolvido. When the sale stock is real, it also builds a stock type view model whose
 * callback swaps that view model's Dto in as EstoqueDevolvido. The user edits QuantidadeDevolver,
 * which ObterDto writes into EstoqueDevolvido before packing the line. Cancelled lines are faded
 * and cannot be edited.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;


namespace Otus.Modulo.Devolucoes.ViewModels
{
    public class ItemDevolvidoDavViewModel : BindableBase
    {
        /// <summary>
        /// Taken from the sold quantity; this class does not enforce it as a limit.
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

        /// <summary>
        /// Written into EstoqueDevolvido only by ObterDto; the stock type callback sets it from
        /// that Dto's quantity.
        /// </summary>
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

        public bool Cancelado
        {
            get { return GetProperty(() => Cancelado); }
            set { SetProperty(() => Cancelado, value); }
        }

        /// <summary>
        /// True only above zero; a zero or negative credit price gives false.
        /// </summary>
        public bool PossuiPrecoBruto => PrecoUnitarioGerarCredito > decimal.Zero;

        public bool PodeAlterarItem => !Cancelado;

        /// <summary>
        /// Cancelled lines show at 0.35 opacity.
        /// </summary>
        public double Opacidade => Cancelado ? 0.35 : 1;

        /// <summary>
        /// Reads EstoqueDevolvido.Quantidade, not QuantidadeDevolver. With PrecoUnitario 10 and a
        /// stock quantity of 3 it gives 30, even after QuantidadeDevolver is edited to 2, until
        /// ObterDto copies the edit over.
        /// </summary>
        public decimal Total => PrecoUnitario * EstoqueDevolvido.Quantidade;

        /// <summary>
        /// Lowercased Descricao and Codigo, joined by a space and passed through RemoveDiacritics,
        /// for text matching.
        /// </summary>
        public string ToText => HelperString.RemoveDiacritics($"{Descricao} {Codigo}").ToLower();

        

        public ItemDevolvidoDavViewModel()
        {
        }

        /// <summary>
        /// Takes the quantity to return as its own argument rather than reading it from
        /// estoqueDevolvido, and also takes the cancelled flag.
        /// </summary>
        public ItemDevolvidoDavViewModel(string produtoServicoEmpresaReferencia, string codigo, string descricao, string unidade,
            decimal precoUnitario, int numeroItem, EstoqueDto estoque, EstoqueDto estoqueDevolvido, decimal quantidadeDevolver,
            decimal precoUnitarioGerarCredito, long numeroDocumento, string movimentacaoReferencia, bool cancelado)
        {
            NumeroDocumento = numeroDocumento;
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            Codigo = codigo;
            Descricao = descricao;
            Unidade = unidade;
            QuantidadeDevolver = quantidadeDevolver;
            Quantidade = estoque.Quantidade;
            PrecoUnitario = precoUnitario;
            // Deep copy, so changes made through EstoqueVenda leave the caller's estoque alone;
            // estoqueDevolvido is kept by reference.
            EstoqueVenda = NClone.Clone.ObjectGraph(estoque);
            NumeroItem = numeroItem;
            EstoqueDevolvido = estoqueDevolvido;
            QuantidadeMaxima = EstoqueVenda.Quantidade;

            // A null or EstoqueDtoNull sale stock gets no stock type view model, which is why the
            // calls below are null-conditional.
            TipoEstoque = HelperObject.IsNull(EstoqueVenda) || HelperObject.Is<EstoqueDtoNull>(EstoqueVenda) ?
                null : new TipoEstoqueSaidaViewModel(estoqueDevolvido, EstoqueVenda).ObterTipoEstoque().ViewModelBase;

            // When the stock type sets a quantity, its Dto becomes EstoqueDevolvido and
            // QuantidadeDevolver takes that Dto's quantity.
            TipoEstoque?.ActionSetarQuantidade(() =>
            {
                EstoqueDevolvido = TipoEstoque.Dto;
                QuantidadeDevolver = TipoEstoque.Dto.Quantidade;
            });

            TipoEstoque?.ProjectedAsViewModel();

            PrecoUnitarioGerarCredito = precoUnitarioGerarCredito;

            MovimentacaoReferencia = movimentacaoReferencia;

            Cancelado = cancelado;
        }

        public ItemDevolucaoDto ObterDto()
        {
            // Mutates the shared EstoqueDevolvido, so the returned Dto's Estoque is that same
            // instance carrying the edited quantity.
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
