namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A situation of a movement (pending, concluded, cancelled, ...), by its code and text. Each
    /// situation is a class of its own; the interfaces it implements say what a movement in it
    /// allows.
    /// </summary>
    public abstract class SituacaoMovimentacao
    {
        protected SituacaoMovimentacao(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public int Codigo { get; }

        public string Descricao { get; }
    }
}
