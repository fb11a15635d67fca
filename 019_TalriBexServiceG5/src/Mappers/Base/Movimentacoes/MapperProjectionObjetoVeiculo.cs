/*
 * Gathers ObjetoVeiculo instances from every row of the object-array results, one per Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Objetos;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionObjetoVeiculo : MapperBaseProjection<ObjetoVeiculo>
    {
        /// <summary>
        /// OfType drops nulls and entries of other types, so rows without this type add nothing.
        /// </summary>
        public override IEnumerable<ObjetoVeiculo> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<ObjetoVeiculo>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
    }
}
