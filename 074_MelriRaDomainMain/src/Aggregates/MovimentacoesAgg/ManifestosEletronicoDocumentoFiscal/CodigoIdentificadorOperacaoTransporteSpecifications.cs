/*
 * Filters CodigoIdentificadorOperacaoTransporte records by inclusion date using only their MongoDB
 * ObjectId, whose leading bytes hold a creation timestamp, so no separate date field is read. The
 * public extension ANDs the caller's specification with a range that the private overload builds
 * from two generated boundary ids.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public static class CodigoIdentificadorOperacaoTransporteSpecifications
    {
        public static MelriRa.Infrastructure.Data.Core.Interfaces.ISpecification<CodigoIdentificadorOperacaoTransporte> PorDataInclusao
            (this MelriRa.Infrastructure.Data.Core.Interfaces.ISpecification<CodigoIdentificadorOperacaoTransporte> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<CodigoIdentificadorOperacaoTransporte>(specification, PorDataInclusao(dataInicial, dataFinal));
        }
        private static MelriRa.Infrastructure.Data.Core.Interfaces.ISpecification<CodigoIdentificadorOperacaoTransporte> PorDataInclusao
            (DateTime dataInicial, DateTime dataFinal)
        {
            // GenerateNewId with a DateTime stamps the id with that time, and ObjectId ordering
            // compares the timestamp first. The .Date call drops the time of day, so a dataInicial
            // at 14:30 becomes midnight of that day and the whole day is included.
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idDataFinal = ObjectId.GenerateNewId(HelperDate.ToFinalDia(dataFinal));

            var specificationDataInicial = new DirectSpecification<CodigoIdentificadorOperacaoTransporte>
            (s => s.Id >= idDataInicial);

            var specificationDataFinal = new DirectSpecification<CodigoIdentificadorOperacaoTransporte>
            (s => s.Id <= idDataFinal);

            return new AndSpecification<CodigoIdentificadorOperacaoTransporte>(specificationDataInicial, specificationDataFinal);
        }
    }
}
