namespace TalriBex.Framework.Models.Movimentacoes.Persistents
{
    /// <summary>
    /// A numbering to save, with the source's id and the TipoSequenciaMovimentacao number that the
    /// saved numberings are looked up by.
    /// </summary>
    public class PersistentSequenciaMovimentacao<T> : Persistent<T>
    {
        public PersistentSequenciaMovimentacao(int identificador, int tipoSequenciaMovimentacao, T obj) : base(identificador, obj)
        {
            TipoSequenciaMovimentacao = tipoSequenciaMovimentacao;
        }

        public int TipoSequenciaMovimentacao { get; }
    }
}
