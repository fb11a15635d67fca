using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    /// <summary>
    /// CadastrosAgg - Aggregate Root
    /// </summary>
    [CollectionName("TabelasPreco")]
    public class TabelaPreco : Entity
    {

        #region Construtores

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="descricao">Descricao da taba c/e/f.</param>
        /// <param name="tipoItensTabelaPreco">Tipo dos itens que serão armazenados na tabela de preço.</param>
        /// <param name="operacao">Tipo operacao da tabela de preco, entre acrescimo e desconto.</param>
        /// <param name="itens">Itens da tabela c/e/f.</param>
        /// <param name="versao">Controle de concorrencia.</param>
        /// <param name="ativo">Indica se o registro está ativo.</param>
        /// <param name="id">Id da tabela de preco.</param>
        public TabelaPreco(string descricao, TipoItensTabelaPreco tipoItensTabelaPreco, ITipoOperacao operacao, IEnumerable<ItemTabelaPreco> itens, decimal percentualComissao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
        {
            // Descricao must hold at least one character, so null or empty is rejected before
            // anything is assigned and the search terms below always have a source.
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            // Operacao carries the percentage and calculation base, so a table without it cannot
            // be priced and is refused here.
            AssertionConcern.AssertArgumentNotNull(operacao, String.Format(Messages.exception_NaoPodeSerNulo, "Operacao", this.GetType().Name));

            this.Descricao = descricao;
            this.TipoItensTabelaPreco = tipoItensTabelaPreco;
            this.Operacao = operacao;
            // A null item list becomes an empty list, so callers can iterate Itens without a null
            // check.
            this.Itens = itens.ToListEmptyWhenNull();
            this.PercentualComissao = percentualComissao;

            // Each whitespace-separated word of the description is registered as a search term;
            // this runs last because it reads the already assigned Descricao.
            AdicionarInformacaoPesquisa(this.Descricao.Split());
        }

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        public TabelaPreco()
        {
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Descricao da tabela de preco.
        /// </summary>
        public virtual String Descricao { get; protected set; }

        /// <summary>
        /// Percentual da comissão.
        /// </summary>
        public virtual Decimal PercentualComissao { get; protected set; }

        /// <summary>
        /// Tipo da operação (acréscimo ou desconto)
        /// </summary>
        public virtual ITipoOperacao Operacao { get; protected set; }

        /// <summary>
        /// Tipo dos itens armazenados na tabela (C,E ou F) "Clientes, Estoque, Fornecedores".
        /// </summary>
        public virtual TipoItensTabelaPreco TipoItensTabelaPreco { get; protected set; }

        /// <summary>
        /// Itens da tabela: lista de cliente, estoque ou fornecedor.
        /// </summary>
        public virtual List<ItemTabelaPreco> Itens
        {
            get { return _itens; }
            // The setter normalises null to an empty list as well, so both the constructor path
            // and any subclass or deserialiser assignment keep Itens non-null.
            protected set { _itens = value.ToListEmptyWhenNull(); }
        }
        private List<ItemTabelaPreco> _itens;

        #endregion Propriedades

    }
}
