/*
 * Flattens the object-array rows and keeps one MovimentacaoItemGrade per Id, in order of each Id's
 * first appearance, as a list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    public class MapperProjectionMovimentacaoItemGrade : MapperBaseProjection<MovimentacaoItemGrade>
    {
        /// <summary>
        /// An Id that appears in many rows yields a single instance.
        /// </summary>
        public override IEnumerable<MovimentacaoItemGrade> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<MovimentacaoItemGrade>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault()).ToList();
    }
}
