/*
 * Projects query rows into distinct ProdutoEServicoEmpresa entities and attaches the
 * ProdutoEmpresa and ServicoEmpresa found among the objects passed to Map.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionProdutoEServicoEmpresa : MapperBaseProjection<ProdutoEServicoEmpresa>
    {
        public override IEnumerable<ProdutoEServicoEmpresa> Get(IEnumerable<object[]> allObjs)
        {
            // Each row is flattened and filtered by type, and the first instance for each Id is
            // kept, in first-seen order.
            return
                allObjs.SelectMany(x => x).OfType<ProdutoEServicoEmpresa>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }

        public override ProdutoEServicoEmpresa Map(ProdutoEServicoEmpresa produtoEServicoEmpresa, params object[] objects)
        {
            // Neither lookup takes a key predicate, so the result depends only on which objects
            // are passed in.
            produtoEServicoEmpresa.ProdutoEmpresa = objects.To<ProdutoEmpresa>();
            produtoEServicoEmpresa.ServicoEmpresa = objects.To<ServicoEmpresa>();
            return produtoEServicoEmpresa;
        }
    }
}
