/*
 * Maps an ISSQN group to IssqnDto, renaming fields. For example, vAliq becomes Percentual,
 * cListServ becomes CodigoAtividade and cMunFG becomes CodigoMunicipioOcorrencia.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.U01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class IssqnProjection
    {
        public static IssqnDto ProjectedAsDto(this ISSQN issqn)
        {
            // IsServico is not set here. A null issqn throws on the first property read, which is
            // why ImpostoProjections calls this with ?.
            return new IssqnDto
            {
                Percentual = issqn.vAliq,
                Valor = issqn.vISSQN,
                ValorBaseCalculo = issqn.vBC,
                NaturezaOperacao = issqn.cNatOp,
                CodigoAtividade = issqn.cListServ,
                CodigoMunicipioOcorrencia = issqn.cMunFG,
                IndicadorIncentivo = issqn.indIncFisc,
                ValorDeducao = issqn.vDeducaoIssqn,
                cServTribMun = issqn.cServTribMun
            };
        }
    }
}
