namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects
{
    /// <summary>
    /// The confirmation of a reversal: the answer's code is the reversal's situation, with the
    /// message and the reversal's code.
    /// </summary>
    public class ConfirmacaoEstorno
    {
        public ConfirmacaoEstorno(string situacaoEstorno, string descricaoMensagemErro, string estorno)
        {
            SituacaoEstorno = situacaoEstorno;
            DescricaoMensagemErro = descricaoMensagemErro;
            Estorno = estorno;
        }

        public string SituacaoEstorno { get; }
        public string DescricaoMensagemErro { get; }
        public string Estorno { get; }
    }
}
