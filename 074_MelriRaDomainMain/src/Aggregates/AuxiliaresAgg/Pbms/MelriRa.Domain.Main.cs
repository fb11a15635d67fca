/*
 * Builds query filters for PBM transactions and defines a notification-option entity. Date filters
 * turn the day bounds into ObjectId values, because a MongoDB ObjectId begins with a timestamp; a
 * range on Id therefore acts as a range on that timestamp. Each extension overload wraps the
 * incoming specification in an AndSpecification with one new condition, so chained calls build a
 * single conjunction from left to right. OpcaoNotificacao keeps its text and quantity flag behind
 * protected setters, which are filled by its constructors or the Criar factory.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms
{
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using MongoDB.Bson;
    using System;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using HelperDate = MelriRa.Infrastructure.Crosscutting.Helper.HelperDate;

    public static class TransacaoPbmSpecification
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> PorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            // Midnight of the start day becomes the lower bound, so any time of day in dataInicial
            // is dropped.
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            // The upper bound is an ObjectId built from the value HelperDate.ToFinalDia returns
            // for dataFinal, so both bounds are compared on Id ordering.
            var idDataFinal = ObjectId.GenerateNewId(HelperDate.ToFinalDia(dataFinal));

            // Both bounds are inclusive. For 1 to 3 March, ids whose timestamp lies between 00:00
            // on 1 March and the ToFinalDia time for 3 March pass.
            return new AndSpecification<TransacaoPbm>(new DirectSpecification<TransacaoPbm>(s => s.Id >= idDataInicial), new DirectSpecification<TransacaoPbm>(s => s.Id <= idDataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> PorDataInclusao(this ISpecification<TransacaoPbm> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Adds the date range, built by the static overload above, to the caller's
            // specification.
            return new AndSpecification<TransacaoPbm>(specification, PorDataInclusao(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> PorTipoPbm(TipoPbm tipoPbm)
        {
            // The tipoPbm argument is captured by the lambda and compared for equality.
            return new DirectSpecification<TransacaoPbm>(x => x.TipoPbm == tipoPbm);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> PorTipoPbm(this ISpecification<TransacaoPbm> specification, TipoPbm tipoPbm)
        {
            return new AndSpecification<TransacaoPbm>(specification, PorTipoPbm(tipoPbm));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> NaoCancelados(this ISpecification<TransacaoPbm> specification)
        {
            // Keeps only transactions whose Cancelado flag is false.
            return new AndSpecification<TransacaoPbm>(specification, new DirectSpecification<TransacaoPbm>(x => !x.Cancelado));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> SemParcelaGerada(this ISpecification<TransacaoPbm> specification)
        {
            // Keeps only transactions whose ParcelaGerada flag is false.
            return new AndSpecification<TransacaoPbm>(specification, new DirectSpecification<TransacaoPbm>(x => !x.ParcelaGerada));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> PorNFCe(this ISpecification<TransacaoPbm> specification, string chaveAcesso)
        {
            // The type test comes before the cast, so the cast runs only for documents of the
            // NFC-e type. The access key must match exactly under string.Equals, which is
            // case-sensitive.
            return new AndSpecification<TransacaoPbm>(specification,
                new DirectSpecification<TransacaoPbm>(x => x.DocumentoFiscal is NotaFiscalConsumidorEletronicaPbm && ((NotaFiscalConsumidorEletronicaPbm)x.DocumentoFiscal).ChaveAcesso.Equals(chaveAcesso)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> PorCFe(this ISpecification<TransacaoPbm> specification, string chaveAcesso)
        {
            // Uses the same pattern as PorNFCe, applied to the CupomFiscalEletronicoPbm document
            // type.
            return new AndSpecification<TransacaoPbm>(specification,
                new DirectSpecification<TransacaoPbm>(x => x.DocumentoFiscal is CupomFiscalEletronicoPbm && ((CupomFiscalEletronicoPbm)x.DocumentoFiscal).ChaveAcesso.Equals(chaveAcesso)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TransacaoPbm> PorCF(this ISpecification<TransacaoPbm> specification, long numero, int numeroEcf, string numeroFabricacao)
        {
            // A document matches only when all three values agree: the coupon number, the
            // sequential ECF number and the manufacturing number.
            return new AndSpecification<TransacaoPbm>(specification,
                new DirectSpecification<TransacaoPbm>(x => x.DocumentoFiscal is CupomFiscalPbm && ((CupomFiscalPbm)x.DocumentoFiscal).Numero == numero && ((CupomFiscalPbm)x.DocumentoFiscal).NumeroSequencialEcf == numeroEcf && ((CupomFiscalPbm)x.DocumentoFiscal).NumeroFabricacaoEcf.Equals(numeroFabricacao)));
        }
    }
}
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.OpcoesNotificacao
{
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MongoDB.Bson;
    using System.Runtime.CompilerServices;

    [CollectionName("OpcoesNotificacao")]
    public class OpcaoNotificacao : EntityBase
    {
        private string _texto;
        private bool _mostrarQuantidade;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpcaoNotificacao(string texto, bool mostrarQuantidade, ObjectId id = new ObjectId())
        {
            Texto = texto;
            MostrarQuantidade = mostrarQuantidade;
            Id = id;
        }

        public virtual string Texto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _texto;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _texto = value;
            }
        }

        public virtual bool MostrarQuantidade
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _mostrarQuantidade;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _mostrarQuantidade = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OpcaoNotificacao Criar(string texto, bool mostrarQuantidade, string id)
        {
            // The string id is turned into an ObjectId by HelperObjectId.TryParseReferencia before
            // it reaches the constructor.
            return new OpcaoNotificacao(texto, mostrarQuantidade, HelperObjectId.TryParseReferencia(id));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpcaoNotificacao()
        {
        }
    }
}
