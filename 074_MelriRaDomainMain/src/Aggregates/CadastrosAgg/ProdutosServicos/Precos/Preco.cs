/*
 * Preco models a product price: a required sale value (Venda), an optional cost (Custo) and an
 * append-only list of ItemPreco entries recording each value set. Price tables, promotions and
 * stock are assigned through protected setters, and those setters rebuild the derived per-table
 * and per-promotion items for this price's Id. The effective sale price is chosen in order: a
 * positive promotion price, then the selected table's price, then Venda.Valor. The assigned
 * auxiliary collections and CustoMedio return false from their ShouldSerialize methods, so
 * serializers that follow that convention leave them out.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Core.Events;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Events.CadastrosEv;
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;

    [CollectionName("Precos")]
    public class Preco : EntityBase, IEntityPaf<Preco>
    {
        #region Campos

        /// <summary>
        /// Grows by one item each time a sale or cost value is set; existing entries are kept.
        /// </summary>
        private List<ItemPreco> itens;
        private IEnumerable<ItemTabela> itensTabelaPreco;
        private IEnumerable<ItemPromocaoProdutoServicoEmpresa> itensPromocao;
        /// <summary>
        /// Id of the selected price table; a null or default value makes the table price fall back
        /// to Venda.Valor.
        /// </summary>
        private ObjectId tabelaPreco;
        private IEnumerable<Promocao> promocoes;
        private IEnumerable<TabelaPreco> tabelasPreco;
        /// <summary>
        /// Becomes true only as a side effect of reading PrecoVendaVigente when a promotion price
        /// is found.
        /// </summary>
        private bool isPrecoVendaPromocional;
        private decimal custoMedio;
        private IEnumerable<Estoque> estoque;

        #endregion

        #region Construtores

        /// <summary>
        /// Venda is asserted non-null, but Custo may be null, in which case only the sale item is
        /// seeded. The items use this.Id, which base(id) has already set.
        /// </summary>
        public Preco(Venda venda, Custo custo, string nomeUsuario, ObjectId id = new ObjectId())
            : base(id)
        {
            AssertionConcern.AssertArgumentNotNull(venda, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Venda), GetType().Name));

            this.Venda = venda;
            this.Custo = custo;
            this.NomeUsuario = nomeUsuario;

            this.itens = new List<ItemPreco> {new ItemPrecoVenda(this.Id, venda.Valor, nomeUsuario) };

            if (custo.IsNotNull())
            {
                this.itens.Add(new ItemPrecoCusto(this.Id, custo.Valor, nomeUsuario));
            }
        }

        /// <summary>
        /// Leaves itens null; Itens still yields an empty sequence through ToListEmptyWhenNull.
        /// </summary>
        public Preco()
        {
        }

        #endregion

        #region Propriedades

        public virtual IEnumerable<ItemPreco> Itens => this.itens.ToListEmptyWhenNull();

        public virtual Venda Venda { get; protected set; }

        public virtual Custo Custo { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual IEnumerable<ItemTabela> ItensTabelaPreco => this.itensTabelaPreco;

        public virtual IEnumerable<ItemPromocaoProdutoServicoEmpresa> ItensPromocao => this.itensPromocao;

        /// <summary>
        /// Recomputed on every read, and the read may set isPrecoVendaPromocional.
        /// </summary>
        public virtual decimal PrecoVendaVigente => this.CalcularPrecoVendaComPromocaoVigente();

        public virtual decimal PrecoVendaTabelaPrecos => this.CalcularPrecoVendaTabelaPreco();

        public virtual IEnumerable<Promocao> Promocao
        {
            get { return this.promocoes; }
            // Rebuilds itensPromocao from the new value, which must be a non-null sequence because
            // Where is called on it directly.
            protected set
            {
                this.promocoes = value;
                LimparItensPromocao(this.promocoes);
            }
        }

        public virtual IEnumerable<TabelaPreco> TabelaPreco
        {
            get { return this.tabelasPreco; }
            protected set
            {
                this.tabelasPreco = value;
                this.PreencherItensTabelaPreco(this.tabelasPreco);
            }
        }

        public virtual IEnumerable<Estoque> Estoque
        {
            get { return this.estoque; }
            // Takes ValorCustoMedio of the first stock entry, or 0 when there is none, and assigns
            // it through CustoMedio so table items are refreshed.
            protected set
            {
                this.estoque = value;
                this.CustoMedio = this.estoque.ToListEmptyWhenNull().FirstOrDefault()?.ValorCustoMedio ?? 0;
            }
        }

        public virtual decimal CustoMedio
        {
            get { return this.custoMedio; }
            // Table items with a PMVP base depend on this value, so they are recomputed, but only
            // once tables have been assigned.
            protected set
            {
                this.custoMedio = value;

                if (this.tabelasPreco == null)
                {
                    return;
                }

                this.PreencherItensTabelaPreco(this.tabelasPreco);
            }
        }

        #endregion

        #region Métodos

        public virtual void ValidarChavePaf(Preco preco)
        {
            HelperObject.To<Venda>(this.Venda).ValidarChavePaf(preco.Venda);
        }

        /// <summary>
        /// Subtracts the percentage from the sale value and rounds to two places; for example,
        /// Valor 50 with percentual 10 gives 50 - 5 = 45.00.
        /// </summary>
        public virtual decimal CalcularPrecoPromocional(decimal percentual)
        {
            return
                (this.Venda.Valor - (this.Venda.Valor*(percentual/100))).ArredondarParaDuasCasasDecimais();
        }

        /// <summary>
        /// Both parts are always updated: the part matching the runtime type of alteracao gets its
        /// AlteracaoPreco, and the other part receives null. Custo is skipped when absent.
        /// </summary>
        public virtual void SetarAlteracaoPreco(IAlteracao alteracao)
        {
            this.Venda.SetarAlteracaoPreco((alteracao as Alteracao<Venda>)?.AlteracaoPreco);
            this.Custo?.SetarAlteracaoPreco((alteracao as Alteracao<Custo>)?.AlteracaoPreco);
        }

        /// <summary>
        /// Negative values fail the range check. Custo must exist here because it is dereferenced
        /// without a null check. A new cost item is appended to a copy of the current items.
        /// </summary>
        public virtual void SetarPrecoCusto(decimal valor, string nomeUsuario)
        {
            AssertionConcern.AssertArgumentRange(valor, decimal.Zero, decimal.MaxValue,
                string.Format(Messages.exception_Invalido, nameof(valor), GetType().Name));

            this.Custo.AlterarValor(valor);
            this.itens = new List<ItemPreco>(this.Itens) {new ItemPrecoCusto(this.Id, this.Custo.Valor, nomeUsuario)
            };
        }

        /// <summary>
        /// Promotion items are rebuilt from promocoes, but the promocoes field keeps its earlier
        /// value, so ObterPromocao looks up descriptions in whatever Promocao last held.
        /// </summary>
        public virtual Preco Preencher(IEnumerable<TabelaPreco> tabelasPreco, IEnumerable<Promocao> promocoes)
        {
            this.TabelaPreco = tabelasPreco;
            this.PreencherItensTabelaPreco(tabelasPreco);
            this.LimparItensPromocao(promocoes);
            return this;
        }

        /// <summary>
        /// For each table, an item that references this price is wrapped as edited; otherwise a
        /// calculated item is built from the base value chosen by the table operation's
        /// BaseCalculoTabelaPreco. A null table list yields an empty list.
        /// </summary>
        public virtual void PreencherItensTabelaPreco(IEnumerable<TabelaPreco> tabelasPreco)
        {
            this.itensTabelaPreco = tabelasPreco.ToListEmptyWhenNull()
                .Select(a => this.SetarItemTabelaPreco(a) ?? new ItemTabelaPrecoCalculado(this.ObterValorBase(a.Operacao.BaseCalculoTabelaPreco), a, a.Itens.FirstOrDefault(x => x.PrecoReferencia == this.Id)?.PercentualComissaoItem ?? 0)).ToListEmptyWhenNull();
        }

        /// <summary>
        /// DoCusto returns the cost, or 0 without one. Any base other than PMVP returns the sale
        /// value. PMVP prefers a positive CustoMedio and falls back to the cost; for example,
        /// CustoMedio 0 and Custo 12 gives 12.
        /// </summary>
        public virtual decimal ObterValorBase(BaseCalculoTabelaPreco baseCalculoTabelaPreco)
        {
            if (baseCalculoTabelaPreco == BaseCalculoTabelaPreco.DoCusto)
            {
                return this.Custo?.Valor ?? 0;
            }

            if (baseCalculoTabelaPreco != BaseCalculoTabelaPreco.PMVP)
            {
                return this.Venda.Valor;
            }

            if (this.CustoMedio > decimal.Zero)
            {
                return this.CustoMedio;
            }

            return this.Custo?.Valor ?? 0;
        }

        /// <summary>
        /// Returning null tells PreencherItensTabelaPreco to build a calculated item instead.
        /// </summary>
        private ItemTabela SetarItemTabelaPreco(TabelaPreco a)
        {
            var item = a.Itens.FirstOrDefault(itemTabelaPreco => itemTabelaPreco.PrecoReferencia == this.Id);

            if (item is null)
                return null;

            return new ItemTabelaPrecoEditado(item, a);
        }

        /// <summary>
        /// Keeps only active promotions and, within them, only items whose PrecoReferencia equals
        /// this price's Id.
        /// </summary>
        private void LimparItensPromocao(IEnumerable<Promocao> promocoes)
        {
            itensPromocao = promocoes
                .Where(promocao => promocao.Ativo)
                .SelectMany(promocao => promocao.Itens.Where(itemPromocao => itemPromocao.PrecoReferencia.Equals(this.Id))
                .Select(itemPromocao => (ItemPromocaoProdutoServicoEmpresa)ItemPromocaoProdutoServicoEmpresa.Criar(promocao, itemPromocao)))
                .ToList();
        }

        /// <summary>
        /// Goes through the CustoMedio setter, so loaded table items are recalculated.
        /// </summary>
        public virtual Preco SetarCustoMedio(decimal custoMedio)
        {
            this.CustoMedio = custoMedio;
            return this;
        }

        public virtual Preco SetarTabelaPreco(string idTabelaPreco)
        {
            this.tabelaPreco = HelperObjectId.TryParseReferencia(idTabelaPreco);
            return this;
        }

        public virtual Preco SetarTabelaPreco(ObjectId idTabelaPreco)
        {
            this.tabelaPreco = idTabelaPreco;
            return this;
        }

        /// <summary>
        /// The first promotion item with a positive promotional price wins, in the order the
        /// promotions were supplied; without one, the table price is used.
        /// </summary>
        private decimal CalcularPrecoVendaComPromocaoVigente()
        {
            ItemPromocaoProdutoServicoEmpresa item = this.ItensPromocao.ToListEmptyWhenNull().FirstOrDefault(x => x.ObterPrecoPromocional() > decimal.Zero);

            decimal valorPreco = item?.ObterPrecoPromocional() ?? decimal.Zero;

            if (valorPreco > decimal.Zero)
            {
                this.isPrecoVendaPromocional = true;

                return valorPreco;
            }

            return this.CalcularPrecoVendaTabelaPreco();
        }

        /// <summary>
        /// Falls back to Venda.Valor when no table is selected or the selected table has no
        /// computed item; otherwise the item price is passed to TruncarValor with 4 places.
        /// </summary>
        private decimal CalcularPrecoVendaTabelaPreco()
        {
            if (this.tabelaPreco.IsNull() || HelperObjectId.IsDefaultOrEmpty(this.tabelaPreco))
            {
                return this.Venda.Valor;
            }

            var objTabelaPreco = this.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia.Equals(this.tabelaPreco));
            if (objTabelaPreco == null)
            {
                return this.Venda.Valor;
            }

            return HelperDecimal.TruncarValor(objTabelaPreco.Preco, 4);
        }

        #region ShouldSerializers

        /// <summary>
        /// These collections are assigned when the price is filled, so they are kept out of
        /// serialized output.
        /// </summary>
        public virtual bool ShouldSerializePromocao() => false;

        public virtual bool ShouldSerializeTabelaPreco() => false;

        public virtual bool ShouldSerializeEstoque() => false;

        public virtual bool ShouldSerializeCustoMedio() => false;

        #endregion

        #region Validações PAF

        /// <summary>
        /// Requires a valid sale key and a valid key on every table item; with no table items, only
        /// the sale key decides.
        /// </summary>
        public virtual bool ChavePafValida
        {
            get
            {
                if (this.Venda.ChavePafValida)
                {
                    return this.itensTabelaPreco.All(x => x.ChavePafValida);
                }
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Works like SetarPrecoCusto, but the appended sale item carries the entity's own
        /// NomeUsuario.
        /// </summary>
        public virtual void SetarPrecoVenda(decimal valor)
        {
            AssertionConcern.AssertArgumentRange(valor, decimal.Zero, decimal.MaxValue,
                string.Format(Messages.exception_Invalido, nameof(valor), this.GetType().Name));

            this.Venda.AlterarValor(valor);
            this.itens = new List<ItemPreco>(this.Itens) {new ItemPrecoVenda(this.Id, this.Venda.Valor, this.NomeUsuario)
            };
        }

        /// <summary>
        /// Changes no value. The event is raised only when precoBase's sale value differs from this
        /// one and the flag is set.
        /// </summary>
        public virtual void AtualizouPreco(Preco precoBase, bool dispararAtualizouPrecoVendaEvent)
        {
            decimal valor = precoBase.Venda.Valor;

            if (valor.Equals(this.Venda.Valor))
            {
                return;
            }

            if (dispararAtualizouPrecoVendaEvent)
            {
                DomainEvent.Raise(new AtualizouPrecoVendaEvent(this));
            }
        }

        /// <summary>
        /// Returns null when tables are not loaded or the selected id is not among them.
        /// </summary>
        public virtual string ObterTabelaPreco()
        {
            return this.tabelasPreco?.FirstOrDefault(x => x.Id.Equals(tabelaPreco))?.Descricao;
        }

        /// <summary>
        /// Uses the same promotion choice as PrecoVendaVigente and returns an empty string when no
        /// promotion applies or its description cannot be found.
        /// </summary>
        public virtual string ObterPromocao()
        {
            ItemPromocaoProdutoServicoEmpresa item = this.ItensPromocao.ToListEmptyWhenNull().FirstOrDefault(x => x.ObterPrecoPromocional() > decimal.Zero);

            if (item.IsNull())
            {
                return string.Empty;
            }

            return this.promocoes?.FirstOrDefault(x => x.Id.Equals(item.PromocaoReferencia))?.Descricao ?? string.Empty;
        }
        #region Validacao PAF

        /// <summary>
        /// Stays false until PrecoVendaVigente has been read and found a promotion price.
        /// </summary>
        public virtual bool IsPrecoVendaPromocional()
        {
            return this.isPrecoVendaPromocional;
        }

        /// <summary>
        /// Regenerates only the sale key and returns this for chaining.
        /// </summary>
        public virtual Preco RecriarChavePaf()
        {
            this.Venda.SetarChavePaf();

            return this;
        }

        #endregion


        #endregion
    }
}
