namespace TalriBex.Framework.Models.PagamentosRecebimentos.Persistents
{
    /// <summary>
    /// An installment to save, with the source's id and the id of the source movement it belongs
    /// to (0 when it has none).
    /// </summary>
    public class PersistentPagamentoRecebimento<T> : Persistent<T>
    {
        public PersistentPagamentoRecebimento(int identificador, int idMovimentacao, T obj) : base(identificador, obj)
        {
            IdMovimentacao = idMovimentacao;
        }

        public int IdMovimentacao { get; }
    }
}
