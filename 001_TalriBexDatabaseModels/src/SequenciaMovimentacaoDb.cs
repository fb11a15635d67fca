namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds an integer sequence type code to the BaseDb keys; its setter is private, so the
    /// parameterless constructor leaves it at zero.
    /// </summary>
    public class SequenciaMovimentacaoDb : BaseDb
    {
        public SequenciaMovimentacaoDb()
        {
        }

        public SequenciaMovimentacaoDb(string objectId, int identificador, int tipoSequenciaMovimentacao) : base(objectId, identificador)
        {
            TipoSequenciaMovimentacao = tipoSequenciaMovimentacao;
        }

        public int TipoSequenciaMovimentacao { get; private set; }
    }
}
