/*
 * Projects query rows into distinct ProdutoEmpresa entities and fills each one's ProdutoGrades and
 * Seriais with the objects whose ProdutoEmpresaId equals its Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Objects.Seriais;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionProdutoEmpresa : MapperBaseProjection<ProdutoEmpresa>
    {
        public override IEnumerable<ProdutoEmpresa> Get(IEnumerable<object[]> allObjs)
        {
            return
                allObjs.SelectMany(x => x).OfType<ProdutoEmpresa>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }

        public override ProdutoEmpresa Map(ProdutoEmpresa produtoEmpresa, params object[] objects)
        {
            // A null entity comes back as null, so the Id comparisons below never read it.
            if (produtoEmpresa == null)
                return null;

            // For Id 8, only the ProdutoGrade and Serial objects carrying ProdutoEmpresaId 8 are
            // collected.
            produtoEmpresa.ProdutoGrades = objects.ToAll<ProdutoGrade>(x => x.ProdutoEmpresaId == produtoEmpresa.Id);
            produtoEmpresa.Seriais = objects.ToAll<Serial>(x => x.ProdutoEmpresaId == produtoEmpresa.Id);

            return produtoEmpresa;
        }
    }
}
