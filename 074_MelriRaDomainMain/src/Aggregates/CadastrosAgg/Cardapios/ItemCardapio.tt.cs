/*
 * Menu-item entity assembled fluently: Criar returns an empty instance, the Com... methods set
 * fields on that same instance and return it, and Build copies every field into a new instance
 * through the private constructor, which is where the product reference is validated. Once loaded,
 * PreencherProdutoEmpresa resolves ProdutoEmpresaReferencia against a supplied product list,
 * optionally applies a price table, and does the same for each additional. ObterImpressora depends
 * on that resolved product. Adicionais and Componentes pass through ToListEmptyWhenNull both when
 * stored and when read.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Runtime.Serialization;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public class ItemCardapio : EntityBase
    { 
        private IEnumerable<ItemAdicional> _adicionais;

        private IEnumerable<ComponenteBase> _componentes;

        private ItemCardapio()
        {
        }

        private ItemCardapio(ObjectId produtoEmpresaReferencia, string descricaoTela, IEnumerable<string> observacoes,
            int ordem, decimal quantidade, IEnumerable<ItemAdicional> adicionais, IEnumerable<ComponenteBase> componentes,
            int minimoObservacao, int maximoObservacao, int minimoAdicional, int maximoAdicional, bool visivel, ObjectId id = default(ObjectId))
            : base(id)
        {
            // This is the only validation on the builder path: the Com... setters accept anything,
            // so an item with a default or empty product reference fails here when Build is
            // called.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(produtoEmpresaReferencia),
                string.Format(Messages.exception_Invalido, "ProdutoEmpresaReferencia", GetType().Name));
            this.ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            this.DescricaoTela = descricaoTela;
            this.Observacoes = observacoes;
            this.Ordem = ordem;
            this.Quantidade = quantidade;
            this.Adicionais = adicionais;
            this.Componentes = componentes;
            this.MinimoObservacao = minimoObservacao;
            this.MaximoObservacao = maximoObservacao;
            this.MinimoAdicional = minimoAdicional;
            this.MaximoAdicional = maximoAdicional;
            this.Visivel = visivel;
        }

        public virtual int Ordem { get; protected set; }

        public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }

        public virtual string DescricaoTela { get; protected set; }

        public virtual decimal Quantidade { get; protected set; }

        public virtual IEnumerable<string> Observacoes { get; protected set; }

        public virtual int MinimoObservacao { get; protected set; }

        public virtual int MaximoObservacao { get; protected set; }

        public virtual int MinimoAdicional { get; protected set; }

        public virtual int MaximoAdicional { get; protected set; }

        public virtual bool? Visivel { get; protected set; }

        /// <summary>
        /// Items deserialized without a Visivel value get true, the same default Build applies, so
        /// code reading Visivel after either path sees a concrete value.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context) { this.Visivel = this.Visivel ?? true; }

        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; protected set; }

        /// <summary>
        /// Serializers that follow the ShouldSerializeX naming convention skip the resolved
        /// product, so only ProdutoEmpresaReferencia is persisted and the product must be resolved
        /// again after loading.
        /// </summary>
        public virtual bool ShouldSerializeProdutoServicoEmpresa()
        {
            return false;
        }

        public virtual IEnumerable<ItemAdicional> Adicionais
        {
            get { return _adicionais.ToListEmptyWhenNull(); }
            protected set { this._adicionais = value.ToListEmptyWhenNull(); }
        }


        public virtual IEnumerable<ComponenteBase> Componentes
        {
            get { return _componentes.ToListEmptyWhenNull(); }
            protected set { this._componentes = value.ToListEmptyWhenNull(); }
        }


        public virtual Impressora ObterImpressora(Impressora impressora)
        {
            // Needs ProdutoServicoEmpresa to be set first by PreencherProdutoEmpresa or
            // AtualizarProdutoEmpresa. The product's own printer wins, and the argument is used
            // only when that printer is null.
            return this.ProdutoServicoEmpresa.Impressora ?? impressora;
        }

        public virtual IEnumerable<ObjectId> ObterProdutosEmpresaReferencia()
        {
            // Collects the references of every additional and then appends the item's own, with no
            // duplicate removal. For example, additionals referencing A and B on an item
            // referencing P give [A, B, P], and an additional also referencing P gives P twice.
            var produtos = this.Adicionais.Select(x => x.ProdutoEmpresaReferencia).ToListEmptyWhenNull();
            produtos.Add(this.ProdutoEmpresaReferencia);
            return produtos;
        }

        public virtual void PreencherProdutoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa,
            TabelaPreco tabelaPreco)
        {
            // FirstOrDefault leaves null when no id matches. When tabelaPreco is not null, the
            // matching product must therefore be present in produtosEmpresa, because the result is
            // used directly below.
            this.ProdutoServicoEmpresa = produtosEmpresa.FirstOrDefault(t => t.Id.Equals(this.ProdutoEmpresaReferencia));

            if (tabelaPreco.IsNotNull())
            {
                this.ProdutoServicoEmpresa.SetarTabelaPreco(tabelaPreco.Id);
            }

            // Each additional resolves its own reference against the same product list and price
            // table, so the list must contain the products of the additionals as well as this
            // item's product.
            foreach (var adicional in this.Adicionais)
            {
                adicional.PreencherProdutoEmpresa(produtosEmpresa, tabelaPreco);
            }
        }

        /// <summary>
        /// Replaces the resolved product without comparing its id to ProdutoEmpresaReferencia.
        /// </summary>
        public virtual void AtualizarProdutoEmpresa(ProdutoServicoEmpresa produtoEmpresa)
        {
            this.ProdutoServicoEmpresa = produtoEmpresa;
        }

        public static ItemCardapio Criar()
        {
            return new ItemCardapio();
        }

        /// <summary>
        /// Id is carried over, so the built item keeps the identity set by ComId. A null Visivel
        /// becomes true, matching the deserialization default.
        /// </summary>
        public virtual ItemCardapio Build()
        {
            return new ItemCardapio(
               produtoEmpresaReferencia: this.ProdutoEmpresaReferencia,
               descricaoTela: this.DescricaoTela,
               observacoes: this.Observacoes,
               ordem: this.Ordem,
               quantidade: this.Quantidade,
               adicionais: this.Adicionais,
               componentes: this.Componentes,
               minimoObservacao: this.MinimoObservacao,
               maximoObservacao: this.MaximoObservacao,
               minimoAdicional: this.MinimoAdicional,
               maximoAdicional: this.MaximoAdicional,
               visivel: this.Visivel ?? true,
               id: this.Id
               );
        }

		public virtual ItemCardapio ComProdutoEmpresaReferencia(string produtoEmpresaReferencia)
        {
			// ObjectId.Parse throws on a string that is not a valid ObjectId. ComId instead goes
			// through HelperObjectId.TryParseReferencia.
			this.ProdutoEmpresaReferencia = ObjectId.Parse(produtoEmpresaReferencia);
			return this;
        }

		public virtual ItemCardapio ComId(string id)
        {
			this.Id = HelperObjectId.TryParseReferencia(id);
			return this;
        }

		public virtual ItemCardapio ComDescricaoTela(string descricaoTela)
        {
			this.DescricaoTela = descricaoTela;
			return this;
        }

		public virtual ItemCardapio ComQuantidade(decimal quantidade)
        {
			this.Quantidade = quantidade;
			return this;
        }

		public virtual ItemCardapio ComOrdem(int ordem)
        {
			this.Ordem = ordem;
			return this;
        }

		public virtual ItemCardapio ComObservacoes(IEnumerable<string> observacoes)
        {
			this.Observacoes = observacoes;
			return this;
        }

		public virtual ItemCardapio ComAdicionais(IEnumerable<ItemAdicional> adicionais)
        {
			this.Adicionais = adicionais;
			return this;
        }

		public virtual ItemCardapio ComComponentes(IEnumerable<ComponenteBase> componentes)
        {
			this.Componentes = componentes;
			return this;
        }

		public virtual ItemCardapio ComMinimoObservacao(int minimoObservacao)
        {
			this.MinimoObservacao = minimoObservacao;
			return this;
        }

		public virtual ItemCardapio ComMaximoObservacao(int maximoObservacao)
        {
			this.MaximoObservacao = maximoObservacao;
			return this;
        }

		public virtual ItemCardapio ComMinimoAdicional(int minimoAdicional)
        {
			this.MinimoAdicional = minimoAdicional;
			return this;
        }

		public virtual ItemCardapio ComMaximoAdicional(int maximoAdicional)
        {
			this.MaximoAdicional = maximoAdicional;
			return this;
        }

		/// <summary>
		/// Always stores a non-null value, unlike the nullable state the property can hold after
		/// construction by Criar.
		/// </summary>
		public virtual ItemCardapio ComVisivel(bool visivel)
        {
			this.Visivel = visivel;
			return this;
        }
    }
}
