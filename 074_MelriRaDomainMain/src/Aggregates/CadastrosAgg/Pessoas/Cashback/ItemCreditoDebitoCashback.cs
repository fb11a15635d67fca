/*
 * Abstract base for cashback ledger entries tied to a person and a movement. It stores the amount,
 * both references and an optional expiry date, and each subclass supplies its own Origem and Tipo
 * text. The protected constructor fills all fields at once, while the public parameterless one
 * leaves them at their defaults.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    [CollectionName("ItensCreditoDebitoCashback")]
    public abstract class ItemCreditoDebitoCashback : EntityBase
    {
        public abstract string Origem { get; }
        public abstract string Tipo { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ItemCreditoDebitoCashback(ObjectId pessoaReferencia, string pessoaNome, decimal valor, ObjectId movimentacaoReferencia, DateTime? dataValidade = null)
        {
            PessoaReferencia = pessoaReferencia;
            PessoaNome = pessoaNome;
            // The constructor stores the amount only after passing it through
            // ArredondarParaDuasCasasDecimais, not the raw argument.
            Valor = valor.ArredondarParaDuasCasasDecimais();
            MovimentacaoReferencia = movimentacaoReferencia;
            DataValidade = dataValidade;
        }

        [IndexAttribute("PessoaReferencia")]
        public virtual ObjectId PessoaReferencia { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string PessoaNome { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal Valor { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        /// <summary>
        /// Absolute value of Valor: a Valor of -12.50 reads as 12.50, and a positive or zero Valor
        /// is returned unchanged.
        /// </summary>
        public virtual decimal ValorEditavel { [MethodImpl(MethodImplOptions.NoInlining)] get { return Valor < 0 ? Valor * -1 : Valor; } }
        public virtual ObjectId MovimentacaoReferencia { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual DateTime? DataValidade { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DefinirDataValidade(DateTime dataValidade)
        {
            DataValidade = dataValidade;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemCreditoDebitoCashback()
        {
        }
    }
}
