/*
 * Wraps a sequence of PIS/COFINS relations as an entity. The collection starts empty rather than
 * null, so enumerating a fresh instance yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada
{
    [KnownType(typeof(RelacaoPisCofinsEntradaDtoNull))]
    public class RelacaoPisCofinsEntradaDto : EntityDto
    {
        private IEnumerable<RelacaoPisCofinsDto> _relacoesPisCofins = Enumerable.Empty<RelacaoPisCofinsDto>();
        public virtual IEnumerable<RelacaoPisCofinsDto> RelacoesPisCofins { get => _relacoesPisCofins; set => _relacoesPisCofins = value; }
    }

    public class RelacaoPisCofinsEntradaDtoNull : RelacaoPisCofinsEntradaDto
    {
        /// <summary>
        /// The Null override always yields an empty sequence, whatever was assigned.
        /// </summary>
        public override IEnumerable<RelacaoPisCofinsDto> RelacoesPisCofins => Enumerable.Empty<RelacaoPisCofinsDto>();

    }
}
