/*
 * Builds query specifications for account movements (MovimentoConta). Each one combines a company
 * filter from the base specification with conditions on competence date, account, parcel or rural
 * property. Both balancete methods read company, period and account from an IBalanceteBase and
 * hand the date and account part to PorDataHoraCompetenciaEConta. Every method returns a new
 * specification built with AndSpecification or DirectSpecification.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public class MovimentoContaSpecification: EntityEmpresaSpecification<MovimentoConta>
    {
        public MovimentoContaSpecification()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<MovimentoConta> PorBalancete(IBalanceteBase balancete)
        {
            // A consolidated balancete passes an empty company id to AtivoPorEmpresa instead of
            // its EmpresaReferencia.
            var porData = new AndSpecification<MovimentoConta>(
                    AtivoPorEmpresa(balancete.Consolidado ? string.Empty : balancete.EmpresaReferencia),
                    PorDataHoraCompetenciaEConta(balancete.DataInicial, balancete.DataFinal, balancete.ContaReferencia));
            return porData;
        }

        public static ISpecification<MovimentoConta> PorAtivoPorEmpresaPorMostrarNoLivroCaixaDigitalProdutorRural(string idEmpresa)
        {
            // Movements with no PropriedadeRural are excluded.
            return new AndSpecification<MovimentoConta>(AtivoPorEmpresa(idEmpresa), new DirectSpecification<MovimentoConta>(x=> x.PropriedadeRural != null));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<MovimentoConta> PorBalanceteMensal(IBalanceteBase balancete, int mes)
        {
            var porEmpresa = AtivoPorEmpresa(balancete.Consolidado ? string.Empty : balancete.EmpresaReferencia);

            // The start year comes from DataInicial and the end year from DataFinal. For mes 2
            // with a leap end year, DaysInMonth gives 29, so the range ends on day 29 as adjusted
            // by ToFinalDia. A mes outside 1 to 12 makes DateTime throw.
            var dataInicial = new DateTime(balancete.DataInicial.Year, mes, 1);
            var dataFinal = new DateTime(balancete.DataFinal.Year, mes, DateTime.DaysInMonth(balancete.DataFinal.Year, mes)).ToFinalDia();

            var porData = new AndSpecification<MovimentoConta>(
                porEmpresa, 
                    PorDataHoraCompetenciaEConta(dataInicial, dataFinal, balancete.ContaReferencia));
            return porData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<MovimentoConta> PorDataHoraCompetenciaEConta(DateTime dataInicial, DateTime dataFinal, string conta)
        {
            // Both date bounds are inclusive.
            var porDataInicialeFinal = new AndSpecification<MovimentoConta>(
                new DirectSpecification<MovimentoConta>(x => x.DataHoraCompetencia >= dataInicial),
                new DirectSpecification<MovimentoConta>(x => x.DataHoraCompetencia <= dataFinal));

            // With no usable account id, the date range alone is returned. Otherwise the account
            // parsed by HelperObjectId.TryParseReferencia must also equal ContaReferencia.
            if (!conta.IsObjectIdDefaultOrEmpty())
                return new AndSpecification<MovimentoConta>(porDataInicialeFinal, new DirectSpecification<MovimentoConta>(x => x.ContaReferencia == HelperObjectId.TryParseReferencia(conta)));

            return porDataInicialeFinal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<MovimentoConta> PorParcelaReferencia(ObjectId parcelaReferencia)
        {
            // Only LancamentoRecebimento and LancamentoPagamento are tested for ParcelaReferencia,
            // so any other movement type never matches.
            return new DirectSpecification<MovimentoConta>(x => (x is LancamentoRecebimento && ((LancamentoRecebimento)x).ParcelaReferencia == parcelaReferencia) || 
                                                                (x is LancamentoPagamento && ((LancamentoPagamento)x).ParcelaReferencia == parcelaReferencia)); 
        }
    }
}
