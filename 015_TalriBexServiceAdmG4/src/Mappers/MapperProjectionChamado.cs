/*
 * Fills the item lists of already loaded Chamado objects in place, taking parts and services from
 * two lookups keyed by chamado Id that must be built before Map is called.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;


namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionChamado
    {
        #region Objetos
        private readonly ILookup<int, Pecascha> _pecascha;
        private readonly ILookup<int, Servicha> _servicha;
        #endregion

        #region Contrutor
        public MapperProjectionChamado(ILookup<int, Pecascha> pecascha, ILookup<int, Servicha> servicha)
        {
            _pecascha = pecascha;
            _servicha = servicha;
        }
        #endregion

        #region Metodos
        /// <summary>
        /// A chamado whose Id has no entries gets empty lists rather than null, because an ILookup
        /// returns an empty group for an unknown key.
        /// </summary>
        public void Map(IEnumerable<Chamado> chamados)
        {
            foreach (var chamado in chamados)
            {
                chamado.ItensPecas = _pecascha[chamado.Id].ToList();
                chamado.ItensServicos = _servicha[chamado.Id].ToList();
            }
        }
        #endregion
    }
}
