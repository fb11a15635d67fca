/*
 * Holds a stock-adjustment movement, with a reference to another movement, a number, issue time,
 * items, status and type, and offers a fluent way to assemble it. Criar returns an empty instance,
 * and each Com method sets one property on the instance it is called on, then returns a fresh copy
 * built from all current properties through the public constructor. Chaining works because every
 * copy carries the values set so far, while earlier instances in the chain also keep what was
 * assigned to them.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class MovimentacaoAjusteEstoque
    {
        #region Construtor
        /// <summary>
        /// The attribute silences the analysis warning about assigning virtual properties inside a
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public MovimentacaoAjusteEstoque(ObjectId movimentacaoReferencia, Int64 numero, DateTime dataHoraEmissao, IEnumerable<ItemBase> itens
            , SituacaoMovimentacao situacao, TipoMovimentacao tipoMovimentacao)
        {
            // Items pass through ToListEmptyWhenNull before being stored, so ItensBase holds the
            // resulting list, not the caller's sequence.
            List<ItemBase> itensBase = itens.ToListEmptyWhenNull();

            this.MovimentacaoReferencia = movimentacaoReferencia;
            this.Numero = numero;
            this.DataHoraEmissao = dataHoraEmissao;
            this.ItensBase = itensBase;
            this.Situacao = situacao;
            this.TipoMovimentacao = tipoMovimentacao;
        }

        /// <summary>
        /// Leaves every property at its default; in the shown code only Criar calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private MovimentacaoAjusteEstoque()
        {
        }
        #endregion

        #region Propriedade
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        public virtual Int64 Numero { get; protected set; }

        public virtual DateTime DataHoraEmissao { get; protected set; }

        public virtual IEnumerable<ItemBase> ItensBase { get; protected set; }

        public virtual SituacaoMovimentacao Situacao { get; protected set; }

        public virtual TipoMovimentacao TipoMovimentacao { get; protected set; }
        #endregion

        #region Factory Method
        public static MovimentacaoAjusteEstoque Criar()
        {
            var movimentacao = new MovimentacaoAjusteEstoque();
            return movimentacao;
        }

        public virtual MovimentacaoAjusteEstoque ComNumero(Int64 numero)
        {
            this.Numero = numero;
            return (MovimentacaoAjusteEstoque)this.Build();
        }

        public virtual MovimentacaoAjusteEstoque ComDataHora(DateTime dataHora)
        {
            this.DataHoraEmissao = dataHora;
            return (MovimentacaoAjusteEstoque)this.Build();
        }

        /// <summary>
        /// The raw sequence is assigned here, but the returned copy receives it through the
        /// constructor's list conversion.
        /// </summary>
        public virtual MovimentacaoAjusteEstoque ComItens(IEnumerable<ItemBase> itens)
        {
            this.ItensBase = itens;
            return this.Build();
        }

        public virtual MovimentacaoAjusteEstoque ComMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            this.MovimentacaoReferencia = movimentacaoReferencia;
            return (MovimentacaoAjusteEstoque)this.Build();
        }

        public virtual MovimentacaoAjusteEstoque ComSituacao(SituacaoMovimentacao situacao)
        {
            this.Situacao = situacao;
            return (MovimentacaoAjusteEstoque)this.Build();
        }

        public virtual MovimentacaoAjusteEstoque ComTipo(TipoMovimentacao tipo)
        {
            this.TipoMovimentacao = tipo;
            return (MovimentacaoAjusteEstoque)this.Build();
        }

        /// <summary>
        /// A new object is created on every call; with Criar().ComNumero(5).ComTipo(t), the first
        /// copy has Numero 5 and the second has Numero 5 and type t.
        /// </summary>
        protected virtual MovimentacaoAjusteEstoque Build()
        {
            MovimentacaoAjusteEstoque movimentacao = new MovimentacaoAjusteEstoque(this.MovimentacaoReferencia, this.Numero, this.DataHoraEmissao
                , this.ItensBase, this.Situacao, this.TipoMovimentacao);

            return movimentacao;
        }
        #endregion
    }
}
