/*
 * Forms the abstract base for a person's credit and debit ledger entries, kept in one collection
 * with an index on PessoaReferencia. Each subclass supplies its fixed Origem text and may add its
 * own reference or details. The base holds the person reference, the value and the MovimentoConta
 * flag.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente
{
    [CollectionNameAttribute("ItensCreditoDebitoCliente")]
    public abstract class ItemCreditoDebitoCliente : EntityBase
    {
        protected ItemCreditoDebitoCliente(ObjectId pessoaReferencia, decimal valor, bool movimentoConta) : this()
        {
            this.PessoaReferencia = pessoaReferencia;
            // The value passes through HelperDecimal.ArredondarParaDuasCasasDecimais before it is
            // stored. Callers read back that result, not the raw argument.
            this.Valor = HelperDecimal.ArredondarParaDuasCasasDecimais(valor);
            this.MovimentoConta = movimentoConta;
        }

        [IndexAttribute("PessoaReferencia")]
        public virtual ObjectId PessoaReferencia { get; protected set; }        
        public virtual decimal Valor { get; protected set; }
        public virtual bool MovimentoConta { get; set; }

        /// <summary>
        /// Returns the magnitude of Valor. For example, -12.50 gives 12.50 and 7.00 stays 7.00.
        /// </summary>
        public virtual decimal ValorEditavel { get { return Valor < decimal.Zero ? (Valor * (-1)) : Valor; } }
        public abstract string Origem { get; }

        public ItemCreditoDebitoCliente() : base()
        {

        }
    }
}
