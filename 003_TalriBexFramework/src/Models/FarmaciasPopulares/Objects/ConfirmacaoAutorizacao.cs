namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects
{
    /// <summary>
    /// The confirmation of the authorisation: the request's code, the message, the answer's code,
    /// the participant, the authorisation, the coupon and the confirmation status.
    /// </summary>
    public class ConfirmacaoAutorizacao
    {
        public ConfirmacaoAutorizacao(string solicitacaoFarmacia, string descricaoMensagemErro, string autorizacaoSolicitacao,
            string nomePessoa, string autorizacao, string cupomFiscal, string statusConfirmacao)
        {
            SolicitacaoFarmacia = solicitacaoFarmacia;
            DescricaoMensagemErro = descricaoMensagemErro;
            AutorizacaoSolicitacao = autorizacaoSolicitacao;
            NomePessoa = nomePessoa;
            Autorizacao = autorizacao;
            CupomFiscal = cupomFiscal;
            StatusConfirmacao = statusConfirmacao;
        }

        public string SolicitacaoFarmacia { get; }
        public string DescricaoMensagemErro { get; }
        public string AutorizacaoSolicitacao { get; }
        public string NomePessoa { get; }
        public string Autorizacao { get; }
        public string CupomFiscal { get; }
        public string StatusConfirmacao { get; }
    }

    /// <summary>
    /// No confirmation of the authorisation given.
    /// </summary>
    public class ConfirmacaoAutorizacaoNull : ConfirmacaoAutorizacao
    {
        public ConfirmacaoAutorizacaoNull() : base(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }
    }
}
