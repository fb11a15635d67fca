/*
 * Attaches purchased items to already loaded Compras objects in place, using a lookup of items
 * keyed by purchase Id.
 */
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionCompra
    {
        #region Objetos
        private readonly ILookup<int, IteCompras> _itecompras;
        #endregion

        #region Construtor
        public MapperProjectionCompra(ILookup<int, IteCompras> itecompras)
        {
            _itecompras = itecompras;
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Within an Id's group, only items whose Modelo, Serie and SubSerie equal the purchase's
        /// are kept; an Id with no group yields an empty list.
        /// </summary>
        public void Map(IEnumerable<Compras> compras)
        {
            foreach(var compra in compras)
                compra.ItensProdutos = _itecompras[compra.Id].Where(i => i.Modelo == compra.Modelo && i.Serie == compra.Serie && i.SubSerie == compra.SubSerie).ToList();
        }
        #endregion
    }
}
