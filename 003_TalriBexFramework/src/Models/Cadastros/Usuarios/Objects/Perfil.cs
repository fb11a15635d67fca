/*
 * Profile entity with no members of its own; it only forwards the BaseDb to Model.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.Usuarios.Objects
{
    public class Perfil : Model
    {
        public Perfil(BaseDb baseDb) : base(baseDb)
        {
        }
    }
}
