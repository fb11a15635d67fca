/*
 * Groups several RelacaoPisCofins items into one RelacaoPisCofinsEntrada entity, which is tagged
 * with the collection name RelacoesPisCofinsEntrada. The factory takes the sequence first and then
 * creates the entity, whose constructor turns the sequence into a list.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada
{
    using System.Collections.Generic;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting.Helper;    
    using Core;
    using Domain.Core;    

    public class RelacaoPisCofinsEntradaFactory : FactoryEntityBase<RelacaoPisCofinsEntradaFactory>
    {
        private IEnumerable<RelacaoPisCofins> _relacoesPisCofins;

        /// <summary>
        /// Stores the reference without copying it. If Criar is called before this, null is passed
        /// to the entity constructor.
        /// </summary>
        public virtual RelacaoPisCofinsEntradaFactory SetarRelacoesPisCofins(IEnumerable<RelacaoPisCofins> relacoesPisCofins)
        {
            _relacoesPisCofins = relacoesPisCofins;

            return this;
        }

        public virtual RelacaoPisCofinsEntrada Criar()
        {
            return new RelacaoPisCofinsEntrada(_relacoesPisCofins);
        }
    }
    
    [CollectionName("RelacoesPisCofinsEntrada")]
    public class RelacaoPisCofinsEntrada : EntityBase
    {
        private IList<RelacaoPisCofins> _relacoesPisCofins;
        
        public RelacaoPisCofinsEntrada(IEnumerable<RelacaoPisCofins> relacoesPisCofins)
		{
            // The sequence is handed to ToListEmptyWhenNull, so the property holds a list and not
            // the caller's lazy sequence.
            var relacoesPisCofinsAux = relacoesPisCofins.ToListEmptyWhenNull();

            RelacoesPisCofins = relacoesPisCofinsAux;
		}

        /// <summary>
        /// RelacoesPisCofins stays null here until something assigns it.
        /// </summary>
        public RelacaoPisCofinsEntrada()
        {
        }

        public virtual IList<RelacaoPisCofins> RelacoesPisCofins
        {
            get { return _relacoesPisCofins; }
            protected set
            {
                _relacoesPisCofins = value;
            }
        }
    }
}
