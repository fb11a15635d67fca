/*
 * Wraps a sequence of state tax rules. The Null subclass returns an empty sequence instead of
 * null, and IEnumerable covariance lets a sequence of the Null rule type stand in for the base
 * rule type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class TributacaoEstadualIMendesDtoNull : TributacaoEstadualIMendesDto
    {
        public override IEnumerable<TributacaoEstadualIMendesRegraDto> Regras { get { return Enumerable.Empty<TributacaoEstadualIMendesRegraDtoNull>(); } }
    }

    [KnownType(typeof(TributacaoEstadualIMendesDtoNull))]
    public class TributacaoEstadualIMendesDto
    {
        public virtual IEnumerable<TributacaoEstadualIMendesRegraDto> Regras { get; set; }
    }
}
