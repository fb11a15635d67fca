/*
 * Builds filters over Pessoa records as specification objects. Some methods are standalone
 * factories. The rest are extension methods that AND a new condition onto an existing
 * specification, so filters can be chained. Each condition is a DirectSpecification lambda that
 * tests the concrete subtype (Fisica, Juridica, Consumidor and so on) or whether a role object
 * such as Cliente, Fornecedor, Vendedor, Tecnico or Transportadora is set. Every call builds fresh
 * specification objects, and no state is kept between calls.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public static partial class PessoaSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorVendedor()
        {
            // The `is Fisica` test comes first so that `&&` short-circuits before the cast, and
            // non-Fisica persons are rejected instead of throwing. A non-null Vendedor is what
            // marks the seller role here.
            return new DirectSpecification<Pessoa>(x =>
                x is Fisica &&
                x.Ativo &&
                ((Fisica)x).Vendedor != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorTecnico()
        {
            // Same shape as AtivoPorVendedor, with the Tecnico role in place of Vendedor.
            return new DirectSpecification<Pessoa>(x =>
              x is Fisica &&
              x.Ativo &&
              ((Fisica)x).Tecnico != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> InativoPorVendedor()
        {
            // Differs from AtivoPorVendedor only in negating Ativo, so it selects inactive
            // sellers.
            return new DirectSpecification<Pessoa>(x =>
                x is Fisica &&
             !x.Ativo &&
                ((Fisica)x).Vendedor != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorVendedor(string idVendedor)
        {
            // ObjectId.Parse sits inside the lambda, so idVendedor is parsed when the predicate is
            // evaluated or translated, not when this method returns. A malformed id fails at that
            // later point.
            return new DirectSpecification<Pessoa>(x =>
                x.Cliente != null &&
                x.Cliente.VendedorReferencia == ObjectId.Parse(idVendedor));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> ClientesDiferenteConsumidor()
        {
            // Selects persons with a client role, excluding the Consumidor subtype.
            return new DirectSpecification<Pessoa>(x =>
               x.Cliente != null &&
              !(x is Consumidor));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> ClientesSemTipoDefinido()
        {
            // Joins the client test with gGDySpedAcq through Or, so a person passes if either
            // condition holds.
            return Or(new DirectSpecification<Pessoa>(x =>
               x.Cliente != null),
               gGDySpedAcq());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Clientes(this ISpecification<Pessoa> specification)
        {
            // Keeps the caller's conditions and adds the client-role test, so it can be appended
            // to any chain.
            return new AndSpecification<Pessoa>(
                specification, new DirectSpecification<Pessoa>(x => x.Cliente != null));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorTipoCadastro(this ISpecification<Pessoa> specification, TipoPessoaCadastro tipoCadastro)
        {
            // The tipoCadastro condition itself comes from i2uySxIx87p and is ANDed with the
            // incoming specification.
            return new AndSpecification<Pessoa>(
                specification, i2uySxIx87p(tipoCadastro));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorClassificacao(this ISpecification<Pessoa> specification, int classicacao)
        {
            // Maps numeric codes to classification types. For example, 5 selects
            // ContribuinteSimplesNacional and 8 selects ProdutorRuralPessoaJuridica. Any unlisted
            // value, such as 0 or 6, falls through to NaoContribuinte instead of being rejected.
            return new AndSpecification<Pessoa>(
                specification,
                classicacao == 1 ? new DirectSpecification<Pessoa>(x => x.Classificacao is Contribuinte) :
                classicacao == 5 ? new DirectSpecification<Pessoa>(x => x.Classificacao is ContribuinteSimplesNacional) :
                classicacao == 2 ? new DirectSpecification<Pessoa>(x => x.Classificacao is Industria) :
                classicacao == 3 ? new DirectSpecification<Pessoa>(x => x.Classificacao is IndustriaSimplesNacional) :
                classicacao == 8 ? new DirectSpecification<Pessoa>(x => x.Classificacao is ProdutorRuralPessoaJuridica) :
                classicacao == 7 ? new DirectSpecification<Pessoa>(x => x.Classificacao is ProdutorRuralPessoaFisica) :
                classicacao == 4 ? new DirectSpecification<Pessoa>(x => x.Classificacao is Publico) :
                new DirectSpecification<Pessoa>(x => x.Classificacao is NaoContribuinte));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorTipoPessoa(this ISpecification<Pessoa> specification, TipoPessoa tipo)
        {
            // Unmatched TipoPessoa values default to the Fisica subtype test. Because `is` also
            // matches subclasses, each branch selects the named type together with anything
            // derived from it.
            return new AndSpecification<Pessoa>(
                specification,
                tipo == TipoPessoa.Emitente ? new DirectSpecification<Pessoa>(x => x is Emitente) :
                tipo == TipoPessoa.Consumidor ? new DirectSpecification<Pessoa>(x => x is Consumidor) :
                tipo == TipoPessoa.Estrangeiro ? new DirectSpecification<Pessoa>(x => x is Estrangeiro) :
                tipo == TipoPessoa.Juridica ? new DirectSpecification<Pessoa>(x => x is Juridica) :
                new DirectSpecification<Pessoa>(x => x is Fisica));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorIndicadorOperacao(this ISpecification<Pessoa> specification, int indicadorOperacao)
        {
            // Code 0 selects Normal and 1 selects ConsumidorFinal. Any other value, e.g. 2 or -1,
            // selects persons whose IndicadorOperacao is null.
            return new AndSpecification<Pessoa>(
                specification,
                indicadorOperacao == 0 ? new DirectSpecification<Pessoa>(x => x.IndicadorOperacao is Normal) :
                indicadorOperacao == 1 ? new DirectSpecification<Pessoa>(x => x.IndicadorOperacao is ConsumidorFinal) :
                new DirectSpecification<Pessoa>(x => x.IndicadorOperacao == null));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Fornecedores(this ISpecification<Pessoa> specification)
        {
            // Any Pessoa subtype can qualify; only a non-null Fornecedor is required.
            return new AndSpecification<Pessoa>(
                specification, new DirectSpecification<Pessoa>(x => x.Fornecedor != null));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Transportadoras(this ISpecification<Pessoa> specification)
        {
            // Transportadora lives on Juridica, so the type test guards the cast the same way as
            // in the Fisica filters.
            return new AndSpecification<Pessoa>(
                specification, new DirectSpecification<Pessoa>(x => x is Juridica && ((Juridica)x).Transportadora != null));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Vendedores(this ISpecification<Pessoa> specification)
        {
            // Uses the same seller test as AtivoPorVendedor but ignores Ativo, leaving the active
            // state to other chained conditions.
            return new AndSpecification<Pessoa>(
                specification, new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).Vendedor != null));
        }
    }
}
