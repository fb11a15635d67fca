/*
 * Builds query specifications over RelacaoCfopDevolucao. The company scoping comes from
 * EntityEmpresaSpecification, and an extension method narrows the result by the origin CFOP code.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesCfopDevolucao
{
    public class RelacaoCfopDevolucaoSpecification : EntityEmpresaSpecification<RelacaoCfopDevolucao>
    {
        public RelacaoCfopDevolucaoSpecification()
        {

        }
    }

    public static class RelacaoCfopDevolucaoSpecificationEx
    {
        public static ISpecification<RelacaoCfopDevolucao> PorCfopOrigem(this ISpecification<RelacaoCfopDevolucao> specification, int operacaoFiscalOrigem)
        {
            // The int argument is matched against the origin operation's Cfop.Codigo. For example,
            // 1202 keeps only relations whose origin CFOP code is 1202, combined with whatever the
            // incoming specification already requires.
            return new AndSpecification<RelacaoCfopDevolucao>(specification, new DirectSpecification<RelacaoCfopDevolucao>(x => x.OperacaoFiscalOrigem.Cfop.Codigo.Equals(operacaoFiscalOrigem)));
        }
    }
}
