namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A situation of a movement (waiting, concluded, cancelled, authorised, ...): its code, its
    /// text, the colour the lists show it in and the verb of the command that moves a movement into
    /// it. Each situation is a class of its own; the interfaces it implements say what a movement
    /// in it allows. Movements and their histories store it with its code, which the queries read.
    /// </summary>
    public abstract class SituacaoMovimentacao : CodigoDescricao
    {
        protected SituacaoMovimentacao(int codigo, string descricao, string cor, string descricaoComando) : base(codigo, descricao)
        {
            Cor = cor;
            DescricaoComando = descricaoComando;
        }

        public string Cor { get; protected set; }

        public string DescricaoComando { get; protected set; }
    }
}
