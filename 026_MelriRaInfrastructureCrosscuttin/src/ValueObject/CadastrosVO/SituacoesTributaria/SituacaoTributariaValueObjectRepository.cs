/*
 * Holds the ICMS tax situations the service looks up by code and searches: fifteen CSTs of the
 * normal regime (codes 0 to 90) and ten CSOSNs of Simples Nacional (101 to 900).
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// The ICMS tax situations: the CSTs of the normal regime and the CSOSNs of Simples Nacional.
    /// </summary>
    public class SituacaoTributariaValueObjectRepository : ValueObjectRepository<SituacaoTributaria>
    {
        /// <summary>
        /// Each read builds a new list with new instances. Each code appears once, so a lookup by
        /// code finds a single situation.
        /// </summary>
        public override IReadOnlyCollection<SituacaoTributaria> Dados => new List<SituacaoTributaria>
        {
            new CST00(), new CST02(), new CST10(), new CST15(), new CST20(), new CST30(), new CST40(),
            new CST41(), new CST50(), new CST51(), new CST53(), new CST60(), new CST61(), new CST70(),
            new CST90(), new CSOSN101(), new CSOSN102(), new CSOSN103(), new CSOSN201(), new CSOSN202(),
            new CSOSN203(), new CSOSN300(), new CSOSN400(), new CSOSN500(), new CSOSN900()
        };
    }
}
