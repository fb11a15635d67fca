/*
 * Builds composable query predicates for GestaoContrato records. Static factories such as
 * PorEmpresa, Ativo, PorId and PorDataInclusao start a specification. The extension methods each
 * wrap the incoming specification in an AndSpecification with one more condition, so callers can
 * chain them. ObterAvancadoSpecification and PorTipoESituacao chain several filters to match a
 * chosen contract status, billing type and date mode. The status filters compare DataFinal with
 * the current date, so the same chain can match different records on different days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    public static class GestaoContratoSpecification
    {
        public static ISpecification<GestaoContrato> PorEmpresa(string empresaReferencia)
        {
            // A null or empty reference gives TrueSpecification, which applies no company filter.
            // Otherwise ObjectId.Parse runs right away, and it throws FormatException if the
            // string is not a valid ObjectId.
            if( string.IsNullOrEmpty( empresaReferencia ) )
            {
                return new TrueSpecification<GestaoContrato>();
            }

            return new DirectSpecification<GestaoContrato>( x => x.EmpresaReferencia.Equals( ObjectId.Parse( empresaReferencia ) ) );
        }

        public static ISpecification<GestaoContrato> Ativo()
        {
            return new DirectSpecification<GestaoContrato>( x => x.Ativo );
        }

        public static ISpecification<GestaoContrato> AtivoPorEmpresa(string empresaReferencia)
        {
            // With an empty company reference the first operand is TrueSpecification, so this
            // matches the same records as Ativo.
            return new AndSpecification<GestaoContrato>( PorEmpresa( empresaReferencia ), new DirectSpecification<GestaoContrato>( x => x.Ativo ) );
        }
        public static ISpecification<GestaoContrato> PorTipoExato(this ISpecification<GestaoContrato> specification, int tipo)
        {
            return new AndSpecification<GestaoContrato>( specification, PorTipoEspecifico( tipo ) );
        }

        private static ISpecification<GestaoContrato> PorTipoEspecifico( int tipo )
        {
            // Only codes 1 and 2 restrict anything: 1 keeps monthly contracts and 2 keeps
            // non-monthly ones. Any other value, for example 0, becomes p => true, so PorTipoExato
            // leaves the incoming specification unchanged.
            switch( tipo )
            {
                case 1 :
                    return new DirectSpecification<GestaoContrato>( p => p.ContratoMensal );
                case 2 :
                    return new DirectSpecification<GestaoContrato>( p => p.ContratoMensal == false );
                default :
                    return new DirectSpecification<GestaoContrato>( p => true );
            }
        }

        public static ISpecification<GestaoContrato> Inativo()
        {
            return new DirectSpecification<GestaoContrato>( x => !x.Ativo );
        }

        public static ISpecification<GestaoContrato> PorPessoa(string pessoaReferencia)
        {
            // This has no empty check, unlike PorEmpresa and PorPesssoa. The reference always goes
            // through HelperObjectId.TryParseReferencia before it is compared.
            return new DirectSpecification<GestaoContrato>( x => x.PessoaReferencia.Equals( HelperObjectId.TryParseReferencia( pessoaReferencia ) ) );
        }

        public static ISpecification<GestaoContrato> PorPessoaENumeroContrato(ObjectId pessoaReferencia, string numeroDocumento)
        {
            // The document number is converted with ToLong when the specification is built,
            // because NumeroContrato is compared as a long.
            return new AndSpecification<GestaoContrato>( new DirectSpecification<GestaoContrato>( x => x.PessoaReferencia.Equals( pessoaReferencia ) ),
                                                         new DirectSpecification<GestaoContrato>( x => x.NumeroContrato.Equals( numeroDocumento.ToLong() ) ) );
        }

        public static ISpecification<GestaoContrato> PorNumeroContrato(this ISpecification<GestaoContrato> specification, long numeroContrato)
        {
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( x => x.NumeroContrato.Equals( numeroContrato ) ) );
        }

        public static ISpecification<GestaoContrato> PorId(params ObjectId[] ids)
        {
            // The ids are collected into a list once, when the specification is built. If that
            // list is empty, Contains is false for every record.
            List<ObjectId> lista = ids.ToListEmptyWhenNull();
            return new DirectSpecification<GestaoContrato>( x => lista.Contains( x.Id ) );
        }


        public static ISpecification<GestaoContrato> PorPesssoa(this ISpecification<GestaoContrato> specification, string pessoaId)
        {
            // An empty pessoaId returns the incoming specification as it is, so callers can pass
            // an optional filter without checking it first.
            if ( !string.IsNullOrEmpty( pessoaId ) )
            {
                ISpecification<GestaoContrato> porPessoa = new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( contrato => contrato.PessoaReferencia.Equals( HelperObjectId.TryParseReferencia( pessoaId ) ) ) );
                return porPessoa;
            }
            return specification;
        }

        public static ISpecification<GestaoContrato> PorTipoContrato(this ISpecification<GestaoContrato> specification, string tipoContratoReferencia)
        {
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( contrato => contrato.TipoContrato.Id.Equals( HelperObjectId.TryParseReferencia( tipoContratoReferencia ) ) ) );
        }

        public static ISpecification<GestaoContrato> PorTecnico(this ISpecification<GestaoContrato> specification, string tecnicoReferencia)
        {
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( contrato => contrato.TecnicoReferencia.Equals( HelperObjectId.TryParseReferencia( tecnicoReferencia ) ) ) );
        }

        public static ISpecification<GestaoContrato> ObterAvancadoSpecification(StatusContrato.TipoStatusContrato situacao,
            DateTime dataInicial, DateTime dataFinal, string idEmpresa, string pessoaId, int tipoFaturamento, int tipoData)
        {
            // The base filter keeps active contracts of the company. Its date window runs from the
            // start of dataInicial's day to dataFinal after HelperDate.ToFinalDia, and tipoData
            // picks whether the window applies to the contract period or the creation time.
            ISpecification<GestaoContrato> specificationProcura = GestaoContratoSpecification.PorTipoData(EntityEmpresaSpecification<GestaoContrato>.AtivoPorEmpresa(idEmpresa), dataInicial.Date, HelperDate.ToFinalDia(dataFinal), tipoData);
            
            if (!HelperString.IsNullOrEmpty(pessoaId))
            {
                specificationProcura = GestaoContratoSpecification.PorPesssoa(specificationProcura, pessoaId);
            }
            
            // The status code picks at most one status filter. A code that matches none of the
            // four branches adds no status restriction, and the billing-type filter is applied in
            // every case.
            if (situacao.Codigo == StatusContrato.StatusGestaoContratos.valido)
            {
                return specificationProcura.Valido().PorTipoExato(tipoFaturamento);
            }
            if (situacao.Codigo == StatusContrato.StatusGestaoContratos.venceTrintaDias)
            {
                return specificationProcura.VenceTrintaDias().PorTipoExato(tipoFaturamento);
            }
            
            if (situacao.Codigo == StatusContrato.StatusGestaoContratos.vencido)
            {
                return specificationProcura.Vencido().PorTipoExato(tipoFaturamento);
            }
            if (situacao.Codigo == StatusContrato.StatusGestaoContratos.cancelado)
            {
                return specificationProcura.Cancelado().PorTipoExato(tipoFaturamento);
            }

            return specificationProcura.PorTipoExato(tipoFaturamento);
        }

        /// <summary>
        /// This does the same status and billing-type chaining as the end of
        /// ObterAvancadoSpecification, but on a caller-supplied specification and a raw status
        /// code.
        /// </summary>
        public static ISpecification<GestaoContrato> PorTipoESituacao(this ISpecification<GestaoContrato> specification, int tipoFaturamento, int situacao)
        {
            if (situacao == StatusContrato.StatusGestaoContratos.valido)
            {
                return specification.Valido().PorTipoExato(tipoFaturamento);
            }
            if (situacao == StatusContrato.StatusGestaoContratos.venceTrintaDias)
            {
                return specification.VenceTrintaDias().PorTipoExato(tipoFaturamento);
            }
            if (situacao == StatusContrato.StatusGestaoContratos.vencido)
            {
                return specification.Vencido().PorTipoExato(tipoFaturamento);
            }
            if (situacao == StatusContrato.StatusGestaoContratos.cancelado)
            {
                return specification.Cancelado().PorTipoExato(tipoFaturamento);
            }

            return specification.PorTipoExato(tipoFaturamento);
        }

        public static ISpecification<GestaoContrato> Cancelado(this ISpecification<GestaoContrato> specification)
        {
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( contrato => contrato.Cancelado ) );
        }

        public static ISpecification<GestaoContrato> NaoVencidosMensal(this ISpecification<GestaoContrato> specification)
        {
            // This keeps contracts that are not cancelled, are monthly, and end after the current
            // date and time.
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>(contrato => contrato.DataFinal > DateTime.Now && contrato.Cancelado == false && contrato.ContratoMensal) );
        }

        public static ISpecification<GestaoContrato> TipoFaturaFiscal(this ISpecification<GestaoContrato> specification)
        {
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>(contrato => contrato.FaturaFiscal ) );
        }

        public static ISpecification<GestaoContrato> DataInicialValida( this ISpecification<GestaoContrato> specification )
        {
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( contrato => contrato.DataInicial <= DateTime.Now ) );
        }
        
        public static ISpecification<GestaoContrato> Valido( this ISpecification<GestaoContrato> specification )
        {
            // The cutoff is fixed when the specification is built, at today's midnight plus 30
            // days. For example, if it is built on the 1st, DataFinal must be after the 31st at
            // 00:00.
            DateTime dataReferencia = DateTime.Today.AddDays( 30 );
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( contrato => contrato.DataFinal > dataReferencia && contrato.Cancelado == false ) );
        }

        public static ISpecification<GestaoContrato> VenceTrintaDias( this ISpecification<GestaoContrato> specification )
        {
            // This keeps contracts ending after today's midnight and before midnight 31 days
            // ahead. A contract ending on the 31st at noon, built on the 1st, also matches Valido,
            // because the two ranges overlap by one day.
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( contrato => contrato.DataFinal > DateTime.Today && contrato.DataFinal < DateTime.Today.AddDays( 31 ) && contrato.Cancelado == false ) );
        }

        public static ISpecification<GestaoContrato> Vencido( this ISpecification<GestaoContrato> specification )
        {
            // DataFinal must be strictly before today's midnight. A DataFinal exactly equal to
            // today's midnight matches neither this filter nor VenceTrintaDias.
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( contrato => contrato.DataFinal < DateTime.Today && contrato.Cancelado == false ) );
        }

        public static ISpecification<GestaoContrato> PorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            // An ObjectId's first bytes hold its creation timestamp in seconds.
            // ObjectId.GenerateNewId(date) builds a bound with that timestamp, so comparing Id
            // values filters records by insertion time. Ids created within a boundary second can
            // fall on either side of the bound.
            ISpecification<GestaoContrato> specificationIniciao = new DirectSpecification<GestaoContrato>( s => s.Id >= ObjectId.GenerateNewId( dataInicial ) );

            ISpecification<GestaoContrato> specificationFinal = new DirectSpecification<GestaoContrato>( s => s.Id <= ObjectId.GenerateNewId( dataFinal ) );
            return new AndSpecification<GestaoContrato>( specificationIniciao, specificationFinal );
        }

        public static ISpecification<GestaoContrato> PorData(this ISpecification<GestaoContrato> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // The && clauses bind tighter than ||, so a record matches if any of the four period
            // comparisons is true. For example, a contract from the 1st to the 31st and a search
            // from the 10th to the 20th match through the last clause (1 < 20 and 10 < 31). A
            // contract from the 1st to the 5th fails every clause for that search.
            return new AndSpecification<GestaoContrato>( specification, new DirectSpecification<GestaoContrato>( x => x.DataInicial < dataInicial && dataInicial < x.DataFinal || x.DataInicial < dataFinal && dataFinal <= x.DataFinal || dataInicial < x.DataInicial && dataFinal > x.DataFinal || x.DataInicial < dataFinal && dataInicial < x.DataFinal ) );
        }

        public static ISpecification<GestaoContrato> PorTipoData(this ISpecification<GestaoContrato> specification, DateTime dataInicial, DateTime dataFinal, int tipoData)
        {
            // tipoData 0 filters by overlap with the contract period, and 1 filters by creation
            // time through the Id. Any other value returns the specification with no date
            // condition.
            switch (tipoData )
            {
                case 0:
                    return specification.PorData(dataInicial, dataFinal);

                case 1 :

                    return new AndSpecification<GestaoContrato>( specification, PorDataInclusao( dataInicial, dataFinal ) );
                default:
                    return specification;
            }
        }

        public static ISpecification<GestaoContrato> PorDiaVencimentoFinanceiro(this ISpecification<GestaoContrato> specification, int diaInicialVencimento, int diaFinalVencimento)
        {
            // Both bounds are inclusive: 5 and 10 keep due days 5 through 10. If the initial day
            // is greater than the final day, no record can match.
            ISpecification<GestaoContrato> diaInicial = new DirectSpecification<GestaoContrato>(s => s.DiaVencimentoFinanceiro >= diaInicialVencimento);
            ISpecification<GestaoContrato> diaFinal = new DirectSpecification<GestaoContrato>(s => s.DiaVencimentoFinanceiro <= diaFinalVencimento);
            ISpecification<GestaoContrato> diaVencimentoFinanceiro = new AndSpecification<GestaoContrato>(diaInicial, diaFinal);
            return new AndSpecification<GestaoContrato>(specification, diaVencimentoFinanceiro);
        }
    }
}
