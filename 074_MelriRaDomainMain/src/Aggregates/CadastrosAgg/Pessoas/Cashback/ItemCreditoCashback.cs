/*
 * Credit entry of a person's cashback: the full constructor passes person, name, amount, movement
 * reference and optional expiry to the base item, then stores the movement type-number text that
 * the Origem label is built from.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    using MongoDB.Bson;

    public class ItemCreditoCashback : ItemCreditoDebitoCashback
    {
        public ItemCreditoCashback(ObjectId pessoaReferencia, string pessoaNome, decimal valor,
                                    string tipoNumeroMovimentacao, ObjectId movimentacaoReferencia, DateTime? dataValidade = null)
            : base(pessoaReferencia, pessoaNome, valor, movimentacaoReferencia, dataValidade)
        {
            TipoNumeroMovimentacao = tipoNumeroMovimentacao;
        }

        /// <summary>
        /// With this constructor TipoNumeroMovimentacao stays null, and Origem then formats it as
        /// an empty suffix.
        /// </summary>
        public ItemCreditoCashback()
        {
        }

        private string _tipoNumeroMovimentacao;

        public virtual string TipoNumeroMovimentacao
        {
            get => _tipoNumeroMovimentacao;
            protected set => _tipoNumeroMovimentacao = value;
        }

        public override string Origem => string.Format("Cashback - {0}", TipoNumeroMovimentacao);
        public override string Tipo => "Crédito";
    }
}
