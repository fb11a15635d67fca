/*
 * Adds a user identifier next to the identifier and object that Persistent<T> receives.
 */
namespace TalriBex.Framework.Models.Cadastros.Usuarios.Persistents
{
    public class PersistentPerfil<T> : Persistent<T>
    {
        public int IdentificadorUsuario { get; private set; }

        public PersistentPerfil(int identificador, int identificadorUsuario, T obj) : base(identificador, obj)
        {
            IdentificadorUsuario = identificadorUsuario;
        }
    }
}
