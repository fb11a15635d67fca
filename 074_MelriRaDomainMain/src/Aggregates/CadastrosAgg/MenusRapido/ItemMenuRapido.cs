/*
 * Models one quick-menu entry that points by id to a company product and carries display text,
 * order, quantity, components, complement groups and minimum/maximum limits for presets and
 * additions. An instance starts empty from Criar, is filled through the chained Com methods, and
 * Build turns it into a new instance through the constructor, whose only check is that the product
 * reference is not default or empty. PreencherProdutoEmpresa then resolves that reference against
 * a loaded product list, optionally applies a price table and passes the same data to every
 * complement group. ObterImpressora reads the printer from the resolved product.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public class ItemMenuRapido : EntityBase
    {
        #region [ CAMPOS ]

        /// <summary>
        /// Backing stores for Componentes and GruposMenu; they stay unset after the parameterless
        /// constructor, so code reads them only through the property getters.
        /// </summary>
        private IEnumerable<ComponenteBase> _componentes;
        private IEnumerable<GrupoComplementoMenuRapido> _grupos;

        #endregion

        #region [ CONSTRUTOR ]

        /// <summary>
        /// Used only by Criar; nothing is validated here, so ProdutoEmpresaReferencia may still be
        /// default until Build runs the other constructor.
        /// </summary>
        private ItemMenuRapido() {}

        private ItemMenuRapido(ObjectId produtoEmpresaReferencia, string descricaoTela, int ordem, decimal quantidade,
            IEnumerable<ComponenteBase> componentes, IEnumerable<GrupoComplementoMenuRapido> gruposMenu,
            int minimoPredefinicoes, int maximoPredefinicoes, int minimoAdicional, int maximoAdicional, bool visivel, bool itemBase,
            ObjectId id = default(ObjectId)) : base(id)
        {
            // The single rule this constructor enforces: a default or empty product reference
            // throws, naming the field and this type in the message.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(produtoEmpresaReferencia), string.Format(Messages.exception_Invalido, "ProdutoEmpresaReferencia",
                    GetType().Name));

            ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            DescricaoTela = descricaoTela;
            Ordem = ordem;
            Quantidade = quantidade;
            Componentes = componentes;
            GruposMenu = gruposMenu;
            MinimoPredefinicoes = minimoPredefinicoes;
            MaximoPredefinicoes = maximoPredefinicoes;
            MinimoAdicional = minimoAdicional;
            MaximoAdicional = maximoAdicional;
            Visivel = visivel;
            ItemBase = itemBase;
        }

        #endregion
        #region [ PROPRIEDADES ]

        public virtual int Ordem { get; protected set; }
        public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }
        public virtual string DescricaoTela { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }
        public virtual int MinimoPredefinicoes { get; protected set; }
        public virtual int MaximoPredefinicoes { get; protected set; }
        public virtual int MinimoAdicional { get; protected set; }
        public virtual int MaximoAdicional { get; protected set; }
        /// <summary>
        /// Nullable so that a stored value can be absent; both OnDeserialized and Build read null
        /// as true.
        /// </summary>
        public virtual bool? Visivel { get; protected set; }
        public virtual bool ItemBase { get; protected set; }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // An instance deserialized without a visibility value is treated as visible.
            Visivel = Visivel ?? true;
        }
        
        /// <summary>
        /// Never set by the constructors; only PreencherProdutoEmpresa or AtualizarProdutoEmpresa
        /// fill it.
        /// </summary>
        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; protected set; }

        /// <summary>
        /// Returning false keeps the resolved product out of output from serializers that honour
        /// the ShouldSerialize naming pattern, so only ProdutoEmpresaReferencia is stored.
        /// </summary>
        public virtual bool ShouldSerializeProdutoServicoEmpresa()
        {
            return false;
        }

        public virtual void AtualizarProdutoEmpresa(ProdutoServicoEmpresa produtoEmpresa)
        {
            ProdutoServicoEmpresa = produtoEmpresa;
        }

        public virtual IEnumerable<ComponenteBase> Componentes
        {
            // Reads and writes both pass through ToListEmptyWhenNull, and PreencherProdutoEmpresa
            // iterates GruposMenu without its own null check.
            get { return this._componentes.ToListEmptyWhenNull(); }
            protected set { this._componentes = value.ToListEmptyWhenNull(); }
        }

        public virtual IEnumerable<GrupoComplementoMenuRapido> GruposMenu
        {
            get { return this._grupos.ToListEmptyWhenNull(); }
            protected set { this._grupos = value.ToListEmptyWhenNull(); }
        }

        #endregion
        #region [ MÉTODOS ]

        #region << PROCESSO DE JOIN >>

        public virtual void PreencherProdutoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, TabelaPreco tabelaPreco)
        {
            // Picks the first product whose Id equals the reference; later duplicates are ignored,
            // and with no match the property becomes null.
            this.ProdutoServicoEmpresa = produtosEmpresa.FirstOrDefault(a => a.Id.Equals(this.ProdutoEmpresaReferencia));

            // The price table is optional; when it is null the product keeps whatever table it
            // already had.
            if (tabelaPreco.IsNotNull())
            {
                this.ProdutoServicoEmpresa.SetarTabelaPreco(tabelaPreco.Id);
            }
            
            // Each group receives the same product list and price table, so groups resolve their
            // own references in the same way.
            foreach (GrupoComplementoMenuRapido grupo in GruposMenu)
            {
                grupo.PreencherProdutoEmpresa(produtosEmpresa, tabelaPreco);
            }
        }

        #endregion

        #region << EXECUÇÕES >>

        public virtual Impressoras.Impressora ObterImpressora(Impressoras.Impressora impressora)
        {
            // Falls back to the given printer when no product is resolved or the product has no
            // printer; for example, with ProdutoServicoEmpresa null the argument is returned
            // unchanged.
            return (Impressoras.Impressora)(ProdutoServicoEmpresa?.Impressora ?? impressora);
        }

        #endregion

        #region << FACTORY >>

        /// <summary>
        /// Entry point of the fluent chain; the result has no validated state until Build is
        /// called.
        /// </summary>
        public static ItemMenuRapido Criar()
        {
            return new ItemMenuRapido();
        }

        /// <summary>
        /// Creates a fresh instance carrying the current Id, so validation happens here; a null
        /// Visivel becomes true and an unset product reference throws.
        /// </summary>
        public virtual ItemMenuRapido Build()
        {
			
            return new ItemMenuRapido(ProdutoEmpresaReferencia, DescricaoTela, Ordem, Quantidade, Componentes, GruposMenu,
                MinimoPredefinicoes, MaximoPredefinicoes, MinimoAdicional, MaximoAdicional, Visivel ?? true, ItemBase, Id);
        }

        #endregion

        #region << COM METODOS >>

        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComProdutoEmpresaReferencia(string produtoEmpresaReferencia)
        {
            // ObjectId.Parse throws on text that is not a valid ObjectId, whereas ComId goes
            // through HelperObjectId.TryParseReferencia.
            ProdutoEmpresaReferencia = ObjectId.Parse(produtoEmpresaReferencia);
            return this;
        }

        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComId(string id)
        {
            Id = HelperObjectId.TryParseReferencia(id);
            return this;
        }
        
        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComDescricaoTela(string descricaoTela)
        {
            DescricaoTela = descricaoTela;
            return this;
        }

        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }

        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComOrdem(int ordem)
        {
            Ordem = ordem;
            return this;
        }

        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComComponentes(IEnumerable<ComponenteBase> componentes)
        {
            Componentes = componentes;
            return this;
        }

        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComGruposMenu(IEnumerable<GrupoComplementoMenuRapido> gruposMenu)
        {
            GruposMenu = gruposMenu;
            return this;
        }

        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComVisivel(bool visivel)
        {
            // Once set here the value is never null, so the null-to-true defaulting only matters
            // for instances that never call this.
            Visivel = visivel;
            return this;
        }

        /// <summary>
        /// Propriedade Opcional
        /// </summary>
        public virtual ItemMenuRapido ComItemBase(bool itemBase)
        {
            ItemBase = itemBase;
            return this;
        }

        #endregion

        #endregion
    }
}
