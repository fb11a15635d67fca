/*
 * Builds a product-variation record field by field, fluent-style. Properties hold names, grid
 * position, a list of integer variation values, image data, price, stock, SKU, barcode and a
 * Shopee model id. Start with Criar, then chain Com* calls. Each Com* call first writes its value
 * onto the instance it was called on, then returns a fresh copy through Build. So
 * Criar().ComNome("A").ComPreco(10m) ends with a copy holding both Nome "A" and Preco 10, because
 * each copy carries forward every earlier value.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    /// <summary>
    /// Setters are protected, so outside code can change values only through the Com* methods.
    /// </summary>
    public class Model
    {
        public virtual string Id { get; protected set; }
        public virtual string Nome { get; protected set; }
        public virtual string Linha { get; protected set; }
        public virtual string Coluna { get; protected set; }
        /// <summary>
        /// Build passes this same reference into each copy, so every instance made along a chain
        /// refers to one collection object.
        /// </summary>
        public virtual IEnumerable<int> Variacao { get; protected set; }
        public virtual string UrlImagem { get; protected set; }
        public virtual string IdImagem { get; protected set; }
        public virtual decimal Preco { get; protected set; }
        public virtual int QuantidadeDisponivel { get; protected set; }
        public virtual string Sku { get; protected set; }
        public virtual string CodigoBarras { get; protected set; }
        public virtual long ModelIdShopee { get; protected set; }

        /// <summary>
        /// Until set, strings and Variacao are null and the numeric fields are 0, for example Preco
        /// 0 and ModelIdShopee 0.
        /// </summary>
        private Model() { }

        private Model(
            string Id,
            string Nome,
            string Linha,
            string Coluna,
            IEnumerable<int> Variacao,
            string UrlImagem,
            string IdImagem,
            decimal Preco,
            int QuantidadeDisponivel,
            string Sku,
            string CodigoBarras,
            long ModelIdShopee)
        {
            this.Id = Id;
            this.Nome = Nome;
            this.Linha = Linha;
            this.Coluna = Coluna;
            this.Variacao = Variacao;
            this.UrlImagem = UrlImagem;
            this.IdImagem = IdImagem;
            this.Preco = Preco;
            this.QuantidadeDisponivel = QuantidadeDisponivel;
            this.Sku = Sku;
            this.CodigoBarras = CodigoBarras;
            this.ModelIdShopee = ModelIdShopee;
        }

        public static Model Criar()
        {
            return new Model();
        }

        /// <summary>
        /// Copies every current property into a new instance. Value-type fields are duplicated,
        /// while strings and the Variacao enumerable are shared by reference.
        /// </summary>
        public virtual Model Build()
        {
            return new Model(Id, Nome, Linha, Coluna, Variacao, UrlImagem, IdImagem, Preco, QuantidadeDisponivel, Sku, CodigoBarras, ModelIdShopee);
        }

        public virtual Model ComId(string Id)
        {
            // The write lands on the receiver before the copy, so the instance this is called on
            // changes too, not only the returned one.
            this.Id = Id;

            return Build();
        }

        public virtual Model ComNome(string Nome)
        {
            this.Nome = Nome;

            return Build();
        }

        public virtual Model ComLinha(string Linha)
        {
            this.Linha = Linha;

            return Build();
        }

        public virtual Model ComColuna(string Coluna)
        {
            this.Coluna = Coluna;

            return Build();
        }

        public virtual Model ComVariacao(IEnumerable<int> Variacao)
        {
            this.Variacao = Variacao;

            return Build();
        }

        public virtual Model ComUrlImagem(string UrlImagem)
        {
            this.UrlImagem = UrlImagem;

            return Build();
        }

        public virtual Model ComIdImagem(string IdImagem)
        {
            this.IdImagem = IdImagem;

            return Build();
        }

        /// <summary>
        /// No range check is made, so zero or negative prices are stored as given.
        /// </summary>
        public virtual Model ComPreco(decimal Preco)
        {
            this.Preco = Preco;

            return Build();
        }

        /// <summary>
        /// Any int is accepted, including negative quantities.
        /// </summary>
        public virtual Model ComQuantidadeDisponivel(int QuantidadeDisponivel)
        {
            this.QuantidadeDisponivel = QuantidadeDisponivel;

            return Build();
        }

        public virtual Model ComSku(string Sku)
        {
            this.Sku = Sku;

            return Build();
        }

        public virtual Model ComCodigoBarras(string CodigoBarras)
        {
            this.CodigoBarras = CodigoBarras;

            return Build();
        }

        public virtual Model ComModelIdShopee(long ModelIdShopee)
        {
            this.ModelIdShopee = ModelIdShopee;

            return Build();
        }
    }
}
