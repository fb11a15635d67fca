/*
 * Extracts the Permissao objects carried in the result rows and removes repeats by Id, keeping the
 * first; the user mapper then indexes them by UsuarioId.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Usuarios
{
    public class MapperProjectionPermissao : MapperBaseProjection<Permissao>
    {
        public override IEnumerable<Permissao> Get(IEnumerable<object[]> allObjs) => allObjs
                    .SelectMany(x => x)
                    .OfType<Permissao>()
                    .GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
    }
}
