namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds the integer identifier of a user to the BaseDb keys; only the full constructor can set
    /// it.
    /// </summary>
    public class PerfilDb : BaseDb
    {
        public PerfilDb()
        {
        }

        public PerfilDb(string objectId, int identificador, int identificadorUsuario) : base(objectId, identificador)
        {
            IdentificadorUsuario = identificadorUsuario;
        }

        public int IdentificadorUsuario { get; private set; }
    }
}
