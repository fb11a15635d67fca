/*
 * Deduplicates Servico objects from query rows by Id and links each service to the
 * CodigoFiscalTributario whose Id matches its CodigoAtividadeId.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.CodigosFiscaisTributarios;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionServico : TalriBex.Dapper.Framework.Mapper.MapperBaseProjection<Servico>
    {
        public override IEnumerable<Servico> Get(IEnumerable<object[]> allObjs)
        {
            // The first Servico per Id is kept; later rows with the same Id add no further
            // instances.
            return allObjs.SelectMany(x => x).OfType<Servico>()
             .GroupBy(x => x.Id)
             .Select(x => x.FirstOrDefault());
        }

        public override Servico Map(Servico servico, params object[] objects)
        {
            // A null service is returned as null before its CodigoAtividadeId is read.
            if (servico == null)
            {
                return null;
            }

            // The predicate picks the fiscal code by Id, so a service with CodigoAtividadeId 12 is
            // linked to the code with Id 12.
            servico.CodigoAtividade = objects.To<CodigoFiscalTributario>(c => c.Id == servico.CodigoAtividadeId);

            return servico;
        }
    }
}
