namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects
{
    /// <summary>
    /// The programme's answer to the request: the request's code, the message, the answer's code,
    /// the participant and the authorisation number.
    /// </summary>
    public class Autorizacao
    {
        public Autorizacao(string solicitacaoFarmacia, string descricaoMensagem, string autorizacaoSolicitacao, string nomePessoa,
            string numeroAutorizacao)
        {
            SolicitacaoFarmacia = solicitacaoFarmacia;
            DescricaoMensagem = descricaoMensagem;
            AutorizacaoSolicitacao = autorizacaoSolicitacao;
            NomePessoa = nomePessoa;
            NumeroAutorizacao = numeroAutorizacao;
        }

        public string SolicitacaoFarmacia { get; }
        public string DescricaoMensagem { get; }
        public string AutorizacaoSolicitacao { get; }
        public string NomePessoa { get; }
        public string NumeroAutorizacao { get; }
    }

    /// <summary>
    /// No authorisation given.
    /// </summary>
    public class AutorizacaoNull : Autorizacao
    {
        public AutorizacaoNull() : base(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }
    }
}
