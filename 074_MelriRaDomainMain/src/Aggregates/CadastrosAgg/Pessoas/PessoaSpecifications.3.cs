/*
 * Builds composable filters over Pessoa by wrapping lambdas in DirectSpecification and joining
 * them with AndSpecification or OrSpecification. Extension overloads take an existing
 * specification and AND one more condition onto it, so callers can chain filters, while
 * parameterless overloads start a new chain. Several filters test the runtime subtype (Fisica,
 * Juridica, Emitente) before casting to read members that exist only on that subtype. The Ativo…
 * factories nest ANDs of PorAtivo, PorTipoCadastro and one further filter, so every condition must
 * hold.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public static partial class PessoaSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorDocumento(this ISpecification<Pessoa> specification, string cpfCnpj)
        {
            // Each branch tests the subtype before casting, so Cpf is read only on Fisica and Cnpj
            // only on Juridica. Any other subtype never matches. string.Equals is an exact ordinal
            // comparison, so "123.456.789-00" does not match "12345678900".
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x =>
                (x is Fisica && ((Fisica)x).Cpf.Equals(cpfCnpj)) ||
                (x is Juridica && ((Juridica)x).Cnpj.Equals(cpfCnpj))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> ClientesDiferenteConsumidor(
            this ISpecification<Pessoa> specification)
        {
            // ANDs the incoming specification with the parameterless overload of the same name.
            return new AndSpecification<Pessoa>(specification,
                ClientesDiferenteConsumidor());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> ClientesSemTipoDefinido(
            this ISpecification<Pessoa> specification)
        {
            // ANDs the incoming specification with the parameterless overload of the same name.
            return new AndSpecification<Pessoa>(specification,
                ClientesSemTipoDefinido());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> ExcetoEmitente(
          this ISpecification<Pessoa> specification)
        {
            // The is test also matches types derived from Emitente, so those are excluded as well.
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(pessoa => !(pessoa is Emitente)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Vendedores()
        {
            // Only Fisica instances with a non-null Vendedor match. Juridica and any other subtype
            // never do.
            return new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).Vendedor != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Tecnicos()
        {
            // Only Fisica instances with a non-null Tecnico match.
            return new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).Tecnico != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Or(this ISpecification<Pessoa> specification, ISpecification<Pessoa> specification1)
        {
            // Typed to Pessoa so it can be used as an extension method inside the fluent chains
            // built by this class.
            return new OrSpecification<Pessoa>(specification, specification1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> And(this ISpecification<Pessoa> specification, ISpecification<Pessoa> specification1)
        {
            return new AndSpecification<Pessoa>(specification, specification1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AdministradoraCartao()
        {
            // Only Juridica instances with a non-null AdministradoraCartao match.
            return new DirectSpecification<Pessoa>(x => x is Juridica && ((Juridica)x).AdministradoraCartao != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Convenio()
        {
            // Only Juridica instances with a non-null Convenio match.
            return new DirectSpecification<Pessoa>(x => x is Juridica && ((Juridica)x).Convenio != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AdministradoraCartao(this ISpecification<Pessoa> specification)
        {
            // Chained form of the parameterless AdministradoraCartao overload, ANDed with the
            // incoming specification.
            return new AndSpecification<Pessoa>(specification, AdministradoraCartao());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorInformacaoCampoPersonalizado(string informacao)
        {
            // The input picks the kind of search. Any letter selects a text search. Otherwise a
            // slash selects a date search. Anything else becomes a numeric search; for example,
            // "7" is compared as decimal 7 and as int 7.
            if (HelperString.ContemAlgumaLetra(informacao))
            {
                // A match is a substring match: string.Contains is ordinal and case-sensitive, so
                // "ana" is not found in "Ana".
                return new DirectSpecification<Pessoa>(x => x.CamposPersonalizado.Any(y => ((CampoPersonalizadoTexto)y).Valor.Contains(informacao)));
            }

            if (informacao.Contains("/"))
            {
                DateTime informacaoData;
                // If parsing fails, the out variable is left at default(DateTime), which is
                // DateTime.MinValue, and the filter is built from that value.
                DateTime.TryParse(informacao, out informacaoData);
                // Both bounds are inclusive. The range runs from midnight of the parsed day up to
                // whatever HelperDate.ToFinalDia returns for that date, so any time of day in the
                // input is dropped.
                return new DirectSpecification<Pessoa>(x => x.CamposPersonalizado.Any(y => ((CampoPersonalizadoDataHora)y).Valor >= informacaoData.Date && ((CampoPersonalizadoDataHora)y).Valor <= HelperDate.ToFinalDia(informacaoData)));
            }

            decimal informacaoNumerico;
            int informacaoInteiro;
            // Both parses run independently. Whichever parse fails leaves its variable at 0.
            decimal.TryParse(informacao, out informacaoNumerico);
            int.TryParse(informacao, out informacaoInteiro);
            // A person matches if any field equals the decimal value or any field equals the int
            // value.
            return new DirectSpecification<Pessoa>(x =>
            x.CamposPersonalizado.Any(y => ((CampoPersonalizadoNumerico)y).Valor.Equals(informacaoNumerico)) ||
            x.CamposPersonalizado.Any(y => ((CampoPersonalizadoInteiro)y).Valor.Equals(informacaoInteiro)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorCodigoIbgeETipoCadastro(bool ativo, int codigoIbge, TipoPessoaCadastro tipoPessoa)
        {
            // Nested AND: the person must satisfy PorAtivo, PorTipoCadastro and PorCodigoIbge
            // together.
            return new AndSpecification<Pessoa>(PorAtivo(ativo), new AndSpecification<Pessoa>(PorTipoCadastro(tipoPessoa), PorCodigoIbge(codigoIbge)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorCodigoIbgeMunicipioETipoCadastro(bool ativo, int codigoIbgeMunicipio, TipoPessoaCadastro tipoPessoa)
        {
            // Same shape as the previous factory, with the third condition filtering by
            // municipality code.
            return new AndSpecification<Pessoa>(PorAtivo(ativo), new AndSpecification<Pessoa>(PorTipoCadastro(tipoPessoa), PorCodigoIbgeMunicipio(codigoIbgeMunicipio)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorTabelaPrecoETipoCadastro(bool ativo, string tabelaPrecoReferencia, TipoPessoaCadastro tipoPessoa)
        {
            // Same nesting, with the third condition filtering by price table reference through
            // PorReferencia.
            return new AndSpecification<Pessoa>(PorAtivo(ativo), new AndSpecification<Pessoa>(PorTipoCadastro(tipoPessoa), PorReferencia(tabelaPrecoReferencia)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorCodigoIbgeBairroETipoCadastro(bool ativo, string bairro, TipoPessoaCadastro tipoPessoa)
        {
            // Same nesting, with the third condition filtering by neighbourhood through PorBairro.
            return new AndSpecification<Pessoa>(PorAtivo(ativo), new AndSpecification<Pessoa>(PorTipoCadastro(tipoPessoa), PorBairro(bairro)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoTipoCadastroETipoSegmentacao(bool ativo, string tipoSegmentacaoReferencia, TipoPessoaCadastro tipoPessoa)
        {
            // Same nesting, with the third condition filtering by segmentation reference.
            return new AndSpecification<Pessoa>(PorAtivo(ativo), new AndSpecification<Pessoa>(PorTipoCadastro(tipoPessoa), PorSegmentacao(tipoSegmentacaoReferencia)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorTipoCadastro(bool ativo, TipoPessoaCadastro tipoPessoa)
        {
            // Two-condition variant: active flag AND registration type only.
            return new AndSpecification<Pessoa>(PorAtivo(ativo), PorTipoCadastro(tipoPessoa));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorPessoaReceptoraDoacaoCashBack()
        {
            // Matches purely on the person's own flag, with no subtype check.
            return new DirectSpecification<Pessoa>(x => x.PodeReceberDoacaoCashback);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> VersaoMaior(this ISpecification<Pessoa> specification, TimeSpan versao)
        {
            // Strict greater-than comparison: a person whose Versao equals the given value is
            // excluded.
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => x.Versao > versao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> DataUltimaVendaMenorIgual(this ISpecification<Pessoa> specification, DateTime data)
        {
            // Persons without a Cliente never match. The bound is inclusive and compares the full
            // date and time as passed in.
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => x.Cliente != null && x.Cliente.DataUltimaVenda <= data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorDataUltimaVendaForaDoPeriodo(this ISpecification<Pessoa> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Matches last sales strictly before midnight of dataInicial or strictly after
            // ToFinalDia(dataFinal). A sale on the first or last day counts as inside the period
            // and is excluded.
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => x.Cliente != null && (x.Cliente.DataUltimaVenda < dataInicial.Date || x.Cliente.DataUltimaVenda > HelperDate.ToFinalDia(dataFinal))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> DataUltimaVendaMenorIgualCrm(this ISpecification<Pessoa> specification, DateTime data)
        {
            // Same as DataUltimaVendaMenorIgual, but also drops clients whose DataUltimaVenda is
            // still DateTime.MinValue. Without that guard, such clients would satisfy any upper
            // bound.
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => x.Cliente != null && x.Cliente.DataUltimaVenda > DateTime.MinValue && x.Cliente.DataUltimaVenda <= data));
        }
    }
}
