namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds an integer Numero and a Descricao to the BaseDb keys; both are fixed by the full
    /// constructor through private setters.
    /// </summary>
    public class TanqueDb : BaseDb
    {
        public TanqueDb()
        {
        }

        public TanqueDb(string objectId, int identificador, int numero, string descricao) : base(objectId, identificador)
        {
            Numero = numero;
            Descricao = descricao;
        }

        public int Numero { get; private set; }
        public string Descricao { get; private set; }
    }
}
