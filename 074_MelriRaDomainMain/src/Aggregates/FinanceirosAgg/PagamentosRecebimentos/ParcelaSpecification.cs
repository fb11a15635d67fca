/*
 * Builds reusable query specifications over installment entities (Parcela and its ParcelaPagamento
 * and ParcelaRecebimento subtypes), with every static method returning an ISpecification<T> for a
 * caller to combine further or run. Small predicates on the active flag, situation code, company,
 * person, account and date range are joined with AndSpecification into larger filters such as
 * Avancado and PorFluxoCaixa. PorPessoa and PorEmpresa return TrueSpecification for a null or
 * empty reference, so that criterion drops out of any combination. No state is kept between calls,
 * and each call builds a new specification tree.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    #region

    using System;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.PagamentosRecebimentos;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using MongoDB.Bson;

    #endregion

    /// <summary>
    /// Generic over the Parcela subtype so the same filters serve both payment and receipt
    /// installments, with T fixing which collection type the specifications test.
    /// </summary>
    public class ParcelaSpecification<T> where T : Parcela
    {
        public static ISpecification<T> Ativo()
            => new DirectSpecification<T>(x => x.Ativo);

        public static ISpecification<T> Inativo()
            => new DirectSpecification<T>(x => x.Ativo == false);

        public static ISpecification<T> AtivoPorSituacao(int codigoSituacao)
            => new AndSpecification<T>(Ativo(), PorSituacao(codigoSituacao));

        public static ISpecification<T> InativoPorSituacao(int codigoSituacao)
            => new AndSpecification<T>(Inativo(), PorSituacao(codigoSituacao));

        public static ISpecification<T> AtivoPorEmpresaPorSituacao(string empresaReferencia, int situacaoCodigo)
            => new AndSpecification<T>(AtivoPorEmpresa(empresaReferencia), PorSituacao(situacaoCodigo));

        public static ISpecification<T> InativoPorEmpresaPorSituacao(string empresaReferencia, int situacaoCodigo)
            => new AndSpecification<T>(InativoPorEmpresa(empresaReferencia), PorSituacao(situacaoCodigo));

        /// <summary>
        /// Picks the date field from tipoData and applies inclusive bounds on both ends. Any type
        /// other than Vencimento, Emissao or Inclusao falls through to DataQuitacao.
        /// </summary>
        public static ISpecification<T> PorDataVencimento(TipoFiltroData tipoData, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            if (tipoData.Is<Vencimento>())
                return new DirectSpecification<T>(x => x.Vencimento >= dataHoraInicial && x.Vencimento <= dataHoraFinal);

            if (tipoData.Is<Emissao>())
            {
                // DataEmissao exists only on the subtypes, so the entity is cast. Any T other than
                // ParcelaPagamento takes the ParcelaRecebimento branch.
                if (typeof(T) == typeof(ParcelaPagamento))
                    return new DirectSpecification<T>(x => (x as ParcelaPagamento).DataEmissao >= dataHoraInicial && (x as ParcelaPagamento).DataEmissao <= dataHoraFinal);

                return new DirectSpecification<T>(x => (x as ParcelaRecebimento).DataEmissao >= dataHoraInicial && (x as ParcelaRecebimento).DataEmissao <= dataHoraFinal);
            }

            // The inclusion date is read from the ObjectId itself. GenerateNewId(DateTime) builds
            // an id carrying that time as its leading timestamp, so comparing ids compares
            // creation times at one-second resolution.
            if (tipoData.Is<Inclusao>())
                return new DirectSpecification<T>(x => x.Id >= ObjectId.GenerateNewId(dataHoraInicial) && x.Id <= ObjectId.GenerateNewId(dataHoraFinal));

            return new DirectSpecification<T>(x => x.DataQuitacao >= dataHoraInicial && x.DataQuitacao <= dataHoraFinal);
        }

        public static ISpecification<T> PorSituacao(int codigoSituacao)
        {
            // Code 2 is derived rather than stored: a Pendente installment whose Vencimento is
            // before today. For example, one due yesterday and still pending matches, while one
            // due today does not. Code 7 applies no situation filter, and every other code
            // compares Situacao.Codigo directly.
            if (codigoSituacao == 2)
                return new DirectSpecification<T>(x => x.Situacao is Pendente && x.Vencimento < DateTime.Today);

            if (codigoSituacao == 7)
                return new TrueSpecification<T>();

            return new DirectSpecification<T>(x => x.Situacao.Codigo == codigoSituacao);
        }

        public static ISpecification<T> PorPessoa(string pessoaReferencia)
        {
            // An empty reference means the person filter is not applied. Otherwise the string must
            // be a valid ObjectId hex string for ObjectId.Parse.
            if (string.IsNullOrEmpty(pessoaReferencia))
                return new TrueSpecification<T>();

            return new DirectSpecification<T>(x => x.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia)));
        }

        public static ISpecification<T> PorPessoaEDocumento(ObjectId pessoaReferencia, string documento)
            => new AndSpecification<T>(new DirectSpecification<T>(x => x.PessoaReferencia.Equals(pessoaReferencia)), new DirectSpecification<T>(x => x.Documento.Equals(documento)));

        public static ISpecification<T> PorEmpresa(string empresaReferencia)
        {
            if (string.IsNullOrEmpty(empresaReferencia))
                return new TrueSpecification<T>();

            return new DirectSpecification<T>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(empresaReferencia)));
        }

        /// <summary>
        /// With an empty company reference, PorEmpresa matches everything, so the result narrows to
        /// active installments across all companies.
        /// </summary>
        public static ISpecification<T> AtivoPorEmpresa(string empresaReferencia)
            => new AndSpecification<T>(PorEmpresa(empresaReferencia), new DirectSpecification<T>(x => x.Ativo));

        public static ISpecification<T> InativoPorEmpresa(string empresaReferencia)
            => new AndSpecification<T>(PorEmpresa(empresaReferencia), new DirectSpecification<T>(x => x.Ativo == false));

        /// <summary>
        /// Requires the situation, the date range and the person filter together. The account is
        /// added only when contaReferencia is given, and the active-for-company filter is applied
        /// last.
        /// </summary>
        public static ISpecification<T> Avancado(int codigoSituacao, TipoFiltroData tipoData, DateTime dataHoraInicial, DateTime dataHoraFinal, string pessoaReferencia, string empresaReferencia, string contaReferencia)
        {
            var spec = new AndSpecification<T>(
                new AndSpecification<T>(PorSituacao(codigoSituacao), PorDataVencimento(tipoData, dataHoraInicial, dataHoraFinal)),
                PorPessoa(pessoaReferencia));

            if (!contaReferencia.IsNullOrEmpty())
                spec = new AndSpecification<T>(spec, new DirectSpecification<T>(x => x.ContaReferencia.Equals(HelperObjectId.TryParseReferencia(contaReferencia))));

            spec = new AndSpecification<T>(spec, AtivoPorEmpresa(empresaReferencia));

            return spec;
        }

        public static ISpecification<T> PorFluxoCaixa(FluxoCaixa fluxoCaixa)
        {
            // A consolidated cash flow passes an empty company, which includes active installments
            // of every company. Otherwise the filter is limited to the flow's own company.
            var specFiltro = AtivoPorEmpresa(fluxoCaixa.Consolidado ? String.Empty : fluxoCaixa.EmpresaReferencia);

            // Estornada installments are always excluded from cash flow results.
            var spec = new AndSpecification<T>(specFiltro, new DirectSpecification<T>(x => !(x.Situacao is Estornada)));

            // The account restriction applies only when the flow has an account.
            if (fluxoCaixa.PossuiConta)
                spec = new AndSpecification<T>(spec, new DirectSpecification<T>(x => x.ContaReferencia.Equals(fluxoCaixa.ContaReferencia)));

            return spec;
        }

        public static ISpecification<T> PorId(params ObjectId[] ids)
        {
            // The ids are turned into a list captured by the predicate. Calling with no arguments
            // gives an empty array, so nothing matches.
            var lista = ids.ToListEmptyWhenNull();

            return new DirectSpecification<T>(x => lista.Contains(x.Id));
        }

        /// <summary>
        /// IdDePagar is declared on ParcelaRecebimento, so the entity is cast to that type before
        /// comparing it with id.
        /// </summary>
        public static ISpecification<T> PorIdDePagar(string id)
            => new DirectSpecification<T>(x => (x as ParcelaRecebimento).IdDePagar.Equals(id));

        public static ISpecification<T> AtivoPorIdDePagar(string id)
            => new AndSpecification<T>(Ativo(), PorIdDePagar(id));

        public static ISpecification<T> ComIdDePagar()
            => new DirectSpecification<T>(x => (x as ParcelaRecebimento).IdDePagar != null);

        /// <summary>
        /// Narrows an existing specification to installments whose situation object is a Quitada
        /// instance.
        /// </summary>
        public static ISpecification<T> PorSituacaoQuitada(ISpecification<T> spec)
            => new AndSpecification<T>(spec, new DirectSpecification<T>(x => x.Situacao is Quitada));

        /// <summary>
        /// Narrows an existing specification to installments whose situation object is a Pendente
        /// instance, whatever their due date.
        /// </summary>
        public static ISpecification<T> PorSituacaoPendente(ISpecification<T> spec)
            => new AndSpecification<T>(spec, new DirectSpecification<T>(x => x.Situacao is Pendente));
    }
}
