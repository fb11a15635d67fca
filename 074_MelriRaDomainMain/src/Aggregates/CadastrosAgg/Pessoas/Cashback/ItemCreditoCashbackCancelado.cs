/*
 * Records a cashback credit that reverses a cancellation, keeping who cancelled it, the reason and
 * a movement label that is shown in Origem.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemCreditoCashbackCancelado : ItemCreditoDebitoCashback
    {
        /// <summary>
        /// The optional expiry date and the shared fields are passed through to the base entry.
        /// </summary>
        public ItemCreditoCashbackCancelado(ObjectId pessoaReferencia, string pessoaNome, decimal valor, ObjectId movimentacaoReferencia, string nomeUsuario, string motivo, string tipoNumeroMovimentacao, DateTime? dataValidade = null)
            : base(pessoaReferencia, pessoaNome, valor, movimentacaoReferencia, dataValidade)
        {
            NomeUsuario = nomeUsuario;
            Motivo = motivo;
            TipoNumeroMovimentacao = tipoNumeroMovimentacao;
        }

        /// <summary>
        /// Leaves all three properties null. Origem then ends in an empty label, because
        /// string.Format writes null as an empty string.
        /// </summary>
        public ItemCreditoCashbackCancelado()
        {
        }

        public virtual string NomeUsuario { get; protected set; }
        public virtual string Motivo { get; protected set; }
        public virtual string TipoNumeroMovimentacao { get; protected set; }

        public override string Origem
        {
            // For example, TipoNumeroMovimentacao "NF 15" yields "Estorno por cancelamento - NF
            // 15".
            get { return string.Format("Estorno por cancelamento - {0}", TipoNumeroMovimentacao); }
        }

        public override string Tipo
        {
            get { return "Cancelado"; }
        }
    }
}
