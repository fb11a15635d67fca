/*
 * Persistent<T> that also carries a parent group id. The one-argument constructor leaves
 * IdentificadorGrupo at 0, and the three-argument one sets it after the base call.
 */
using TalriBex.Database.Models;

namespace TalriBex.Framework.Models.Cadastros.Grupos.Persistents
{
    public class PersistentSubGrupo<T> : Persistent<T>
    {

        public int IdentificadorGrupo { get; private set; }

        public PersistentSubGrupo(T obj) : base(obj) { }

        public PersistentSubGrupo(int identificador, int identificadorGrupo, T obj)
            : base(identificador, obj)
        {
            IdentificadorGrupo = identificadorGrupo;
        }
    }
}
