namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds a Descricao to the BaseDb keys; it has a private setter, so only the full constructor
    /// fills it.
    /// </summary>
    public class TabelaPrecoDb : BaseDb
    {
        public TabelaPrecoDb()
        {
        }

        public TabelaPrecoDb(string objectId, int identificador, string descricao) : base(objectId, identificador)
        {
            Descricao = descricao;
        }

        public string Descricao { get; private set; }
    }
}
