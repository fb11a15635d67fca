/*
 * Perfil built without a database, passing null as BaseDb to the base constructor.
 */
namespace TalriBex.Framework.Models.Cadastros.Usuarios.Objects
{
    public class PerfilNull : Perfil
    {
        public PerfilNull() : base(null)
        {
        }
    }
}
