/*
 * Models one returned item, with its stock quantity, a unit price and a separate unit price used
 * for credit, and works out both totals from them. An instance starts empty from Criar and is
 * filled in by chained With methods. Each With method sets the value on the current instance and
 * then returns a fresh copy made by Build, so callers must keep the returned object. ComItem
 * returns nothing and sets the link to the moved item only on the instance it is called on.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Controllers;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Domain;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public class ItemDevolucao
    {
        #region PADRAO - PROPRIEDADES e CONSTRUTORES

        #region PADRAO - PROPRIEDADES

        public virtual int NumeroItem { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual string ProdutoServicoEmpresaReferencia { get; protected set; }
        public virtual string CodigoInterno { get; protected set; }
        public virtual long NumeroDocumento { get; protected set; }
        public virtual bool Cancelado { get; protected set; }
        public virtual string MovimentacaoReferencia { get; protected set; }
        public virtual decimal PrecoUnitario { get; protected set; }
        public virtual decimal PrecoUnitarioGerarCredito { get; protected set; }
        public virtual Estoque Estoque { get; protected set; }
        #endregion

        #region referencia movimentacao

        /// <summary>
        /// Set only through ComItem and not passed on by Build, so the copies returned by the With
        /// methods do not carry it.
        /// </summary>
        private IItemProduto _itemProduto;
        public virtual IItemProduto ItemMovimentacao { get { return _itemProduto; } }

        #endregion

        public virtual decimal Total
        {
            get
            {
                // Example: a unit price of 12.50 with an Estoque.Quantidade of 4 gives 50.00.
                return (this.PrecoUnitario * this.Estoque.Quantidade);
            }
        }

        public virtual decimal TotalCredito
        {
            get
            {
                // Uses the same quantity as Total but the credit price, so the two totals differ
                // only when the two unit prices differ. Example: a credit price of 10.00 with a
                // quantity of 4 gives 40.00.
                return (this.PrecoUnitarioGerarCredito * this.Estoque.Quantidade);
            }
        }


        //Construtor de Criação

        private ItemDevolucao() {}

        //Construtor Base

        private ItemDevolucao(int numeroitem, decimal precounitario, Estoque estoque, decimal precoUnitarioGerarCredito, long numeroDocumento, string movimentacaoReferencia, string descricao, string codigoInterno, string produtoServicoEmpresaReferencia) {
            // Only this constructor assigns the fields, and Build is the only code that calls it.
            this.NumeroItem = numeroitem;
            this.CodigoInterno = codigoInterno;
            this.Descricao = descricao;
            this.PrecoUnitario = precounitario;
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            this.MovimentacaoReferencia = movimentacaoReferencia;
            this.Estoque = estoque;
            this.NumeroDocumento = numeroDocumento;
            this.PrecoUnitarioGerarCredito = precoUnitarioGerarCredito;
        }
        #endregion


        #region PADRAO - MÉTODOS

        #region BUILD
        /// <summary>
        /// Copies the current values into a new instance through the full constructor; every With
        /// method returns the result of this call.
        /// </summary>
        protected virtual ItemDevolucao Build()
        {
            return new ItemDevolucao(this.NumeroItem, this.PrecoUnitario, this.Estoque, this.PrecoUnitarioGerarCredito, this.NumeroDocumento, this.MovimentacaoReferencia, this.Descricao,this.CodigoInterno,this.ProdutoServicoEmpresaReferencia);
        }
        #endregion

        #region CRIAR
        public static ItemDevolucao Criar()
        {
            // All fields keep their defaults here (zero, null or false) until the With methods set
            // them.
            return new ItemDevolucao();
        }
        #endregion


        #region WITH
        /// <summary>
        /// Sets the value on this instance as well as on the copy that comes back.
        /// </summary>
        public virtual ItemDevolucao ComNumeroItem(int numeroitem)
        {
            this.NumeroItem = numeroitem;
            return this.Build();
        }

        public virtual ItemDevolucao ComCodigoInterno(string codigoIterno)
        {
            this.CodigoInterno = codigoIterno;
            return this.Build();
        }

        public virtual ItemDevolucao ComDescricao(string descricao) {
            this.Descricao = descricao;
            return this.Build();
        }
        public virtual ItemDevolucao ComProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            return this.Build();
        }
        public virtual ItemDevolucao ComNumeroDocumento(long numeroDocumento)
        {
            this.NumeroDocumento = numeroDocumento;
            return this.Build();
        }
        public virtual ItemDevolucao ComMovimentacaoReferencia(string movimentacaoReferencia)
        {
            this.MovimentacaoReferencia = movimentacaoReferencia;
            return this.Build();
        }
        public virtual ItemDevolucao ComPrecoUnitario(decimal precounitario)
        {
            this.PrecoUnitario = precounitario;
            return this.Build();
        }

        public virtual ItemDevolucao ComCancelado(bool cancelado)
        {
            this.Cancelado = cancelado;
            return this.Build();
        }

        public virtual ItemDevolucao ComEstoque(Estoque estoque)
        {
            this.Estoque = estoque;
            return this.Build();
        }

        public virtual void ComItem(IItem item)
        {
            // The as cast gives null when the item is not an IItemProduto, which clears any
            // reference set earlier.
            _itemProduto = item as IItemProduto;
        }

        public virtual ItemDevolucao ComPrecoUnitarioGerarCredito(decimal precounitarioGerarCredito)
        {
            this.PrecoUnitarioGerarCredito = precounitarioGerarCredito;
            return this.Build();
        }

        #endregion

        #endregion
    }
}
