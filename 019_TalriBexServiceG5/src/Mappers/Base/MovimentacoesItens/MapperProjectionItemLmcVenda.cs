/*
 * Turns the object-array rows into distinct MovimentacaoItemLmcVenda instances by Id, and Map
 * fills one item's Abastecimento from a set of given objects.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Objects.Postos;

namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    public class MapperProjectionItemLmcVenda : MapperBaseProjection<MovimentacaoItemLmcVenda>
    {
        public override IEnumerable<MovimentacaoItemLmcVenda> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<MovimentacaoItemLmcVenda>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault()).ToList();

        /// <summary>
        /// Map changes and returns the same instance it is given, so lcmVenda must be non-null
        /// because its property is set directly.
        /// </summary>
        public override MovimentacaoItemLmcVenda Map(MovimentacaoItemLmcVenda lcmVenda, params object[] objects)
        {
            // Whatever the To helper returns for these objects overwrites any existing
            // Abastecimento.
            lcmVenda.Abastecimento = objects.To<Abastecimento>();

            return lcmVenda;
        }
    }
}
