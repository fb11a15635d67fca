/*
 * Builds query specifications over ObjetoZenrizoDominio. PorNaoSincronizado, PorRetornoPendente
 * and PorEmpresa(ObjectId) start a query. The extension overloads then chain more conditions, and
 * each one wraps the incoming specification in an AndSpecification. Private helpers build the
 * date-range and type conditions that the public extensions combine.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoDominio
{
    public static class ObjetoZenrizoDominioSpecifications
    {
        /// <summary>
        /// Matches objects whose Sincronizado flag is false.
        /// </summary>
        public static ISpecification<ObjetoZenrizoDominio> PorNaoSincronizado()
        {
            return new DirectSpecification<ObjetoZenrizoDominio>(x => x.Sincronizado == false);
        }

        public static ISpecification<ObjetoZenrizoDominio> PorRetornoPendente()
        {
            // Both sides are cast to int, so the test compares the status's underlying enum value
            // with Pendente.
            return new DirectSpecification<ObjetoZenrizoDominio>(x => (int)x.StatusObjetoZenrizoDominio == (int)StatusObjetoZenrizoDominio.Pendente);
        }

        public static ISpecification<ObjetoZenrizoDominio> PorEmpresa(ObjectId idEmpresa)
        {
            return new DirectSpecification<ObjetoZenrizoDominio>(x => x.EmpresaReferencia.Equals(idEmpresa));
        }

        /// <summary>
        /// Unlike the overload above, this narrows an existing specification instead of starting a
        /// new one.
        /// </summary>
        public static ISpecification<ObjetoZenrizoDominio> PorEmpresa(this ISpecification<ObjetoZenrizoDominio> specification, ObjectId empresaId)
        {
            return new AndSpecification<ObjetoZenrizoDominio>(specification, new DirectSpecification<ObjetoZenrizoDominio>(x => x.EmpresaReferencia.Equals(empresaId)));
        }

        public static ISpecification<ObjetoZenrizoDominio> PorReferencia(this ISpecification<ObjetoZenrizoDominio> specification, ObjectId movimentacaoId)
        {
            // The same Referencia field is tested through each of the three subtype casts. An
            // object matches when any view of it equals the given id.
            return new AndSpecification<ObjetoZenrizoDominio>(
                specification,
                new DirectSpecification<ObjetoZenrizoDominio>(x =>
                    ((MovimentacaoSincronizacaoZenrizoDominio)x).Referencia.Equals(movimentacaoId) ||
                        ((ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio)x).Referencia.Equals(movimentacaoId) ||
                        ((ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoDominio)x).Referencia.Equals(movimentacaoId)));
        }

        public static ISpecification<ObjetoZenrizoDominio> PorDataInclusao(this ISpecification<ObjetoZenrizoDominio> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<ObjetoZenrizoDominio>(specification, PorDataInclusao(dataInicial, dataFinal));
        }

        private static ISpecification<ObjetoZenrizoDominio> PorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            // ObjectId.GenerateNewId(DateTime) puts the time into the id's timestamp part.
            // Comparing Id against these bounds therefore filters by insertion time, with no
            // stored date needed. For example, a start of 10:30 on a day becomes midnight of that
            // day through .Date.
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idDataFinal = ObjectId.GenerateNewId(HelperDate.ToFinalDia(dataFinal));

            // The two bounds are inclusive and joined with AND. The lower bound is midnight of
            // dataInicial, and the upper bound is built from HelperDate.ToFinalDia(dataFinal).
            var specInicial = new DirectSpecification<ObjetoZenrizoDominio>(s => s.Id >= idDataInicial);
            var specFinal = new DirectSpecification<ObjetoZenrizoDominio>(s => s.Id <= idDataFinal);

            return new AndSpecification<ObjetoZenrizoDominio>(specInicial, specFinal);
        }

        public static ISpecification<ObjetoZenrizoDominio> PorDataIgual(this ISpecification<ObjetoZenrizoDominio> specification, DateTime data)
        {
            // This compares the stored Data field instead of the Id timestamp. The range runs from
            // midnight of data up to HelperDate.ToFinalDia(data), inclusive at both ends.
            return new AndSpecification<ObjetoZenrizoDominio>(specification, new DirectSpecification<ObjetoZenrizoDominio>(x => x.Data >= data.Date && x.Data <= HelperDate.ToFinalDia(data)));
        }

        public static ISpecification<ObjetoZenrizoDominio> PorTipo<T>(this ISpecification<ObjetoZenrizoDominio> specification)
        {
            return new AndSpecification<ObjetoZenrizoDominio>(specification, PorTipo<T>());
        }

        private static ISpecification<ObjetoZenrizoDominio> PorTipo<T>()
        {
            // Matches objects whose runtime type is T or derives from it, for example
            // MovimentacaoSincronizacaoZenrizoDominio.
            return new DirectSpecification<ObjetoZenrizoDominio>(x => x is T);
        }
    }
}
