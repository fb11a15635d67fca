namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects
{
    /// <summary>
    /// The confirmation that the programme received the sale: the answer's code, the linked coupon,
    /// the message, the authorisation and the receipt status.
    /// </summary>
    public class ConfirmacaoRecebimento
    {
        public ConfirmacaoRecebimento(string codigoRetorno, string cupomVinculado, string mensagemRetorno, string autorizacao,
            string statusRecebimento)
        {
            CodigoRetorno = codigoRetorno;
            CupomVinculado = cupomVinculado;
            MensagemRetorno = mensagemRetorno;
            Autorizacao = autorizacao;
            StatusRecebimento = statusRecebimento;
        }

        public string CodigoRetorno { get; }
        public string CupomVinculado { get; }
        public string MensagemRetorno { get; }
        public string Autorizacao { get; }
        public string StatusRecebimento { get; }
    }

    /// <summary>
    /// No receipt confirmed.
    /// </summary>
    public class ConfirmacaoRecebimentoNull : ConfirmacaoRecebimento
    {
        public ConfirmacaoRecebimentoNull() : base(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }
    }
}
