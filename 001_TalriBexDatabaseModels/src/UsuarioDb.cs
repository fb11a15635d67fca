namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds a NomeUsuario to the BaseDb keys; only the full constructor can set it.
    /// </summary>
    public class UsuarioDb : BaseDb
    {
        public UsuarioDb()
        {
        }

        public UsuarioDb(string objectId, int identificador, string nomeUsuario) : base(objectId, identificador)
        {
            NomeUsuario = nomeUsuario;
        }

        public string NomeUsuario { get; private set; }
    }
}
