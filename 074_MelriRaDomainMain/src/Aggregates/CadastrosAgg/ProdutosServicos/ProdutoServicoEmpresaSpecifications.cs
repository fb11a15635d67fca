#region Header
// FileName: ProdutoServicoEmpresaSpecifications.cs
#endregion

#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

#endregion

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    /// <summary>
    /// Builds composable query predicates over company-level product/service records
    /// (ProdutoServicoEmpresa) and, lower in the file, over the shared ProdutoServico records. Most
    /// methods are extensions that take an existing specification and return an AndSpecification
    /// joining it with one new DirectSpecification lambda, so a caller can chain filters such as
    /// spec.PorEmpresa(id).PorVendavel(true). A few static roots (PorCodigoInterno,
    /// PorCodigoBarras(string), PorAtivo, PorCodigoBarrasExistente, PorPrecoReferencia and the
    /// ProdutoServico roots) take no specification and give a starting point for such chains.
    /// PorCodigoIfood is the one builder that widens with OR: it starts from the internal-code root
    /// and adds one barcode alternative per candidate code. Many lambdas cast the entity to
    /// Produto, ProdutoEmpresa or ServicoEmpresa; some first test the type with `is`, so other
    /// subtypes simply fail the test, while others cast directly and so expect every record they
    /// meet to be of that subtype.
    /// </summary>
    public static class ProdutoServicoEmpresaSpecifications
    {
        /// <summary>
        /// NoInlining, set on every method here, keeps the JIT from inlining these calls, so each
        /// builder stays a distinct frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorEmpresa(
            this ISpecification<ProdutoServicoEmpresa> specification, Pessoa emitente)
        {
            // Reads emitente.Id immediately, so a null emitente throws here rather than when the
            // query runs. The id is turned into a string and handed to the string overload, which
            // parses it back inside its lambda.
            return PorEmpresa(specification, emitente.Id.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorMarca(
            this ISpecification<ProdutoServicoEmpresa> specification, string idMarca)
        {
            // The id is parsed once, before the lambda is built, and the result is captured. This
            // differs from the methods that call ObjectId.Parse inside the lambda, where parsing
            // only happens when the predicate is evaluated or translated.
            var objectId = HelperObjectId.TryParseReferencia(idMarca);
            // The cast to Produto has no type test, so this filter expects every record to wrap a
            // Produto with a Marca set.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                ((Produto)x.ProdutoServico).Marca.Id.Equals(objectId)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorLinha(
            this ISpecification<ProdutoServicoEmpresa> specification, string idLinha)
        {
            // Same pattern as PorMarca: the parse happens at build time and the parsed value is
            // captured by the lambda.
            var objectId = HelperObjectId.TryParseReferencia(idLinha);
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                ((Produto)x.ProdutoServico).Linha.Id.Equals(objectId)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoIMendes(
            this ISpecification<ProdutoServicoEmpresa> specification, string codigoIMendes)
        {
            // CodigoIMendes is a Produto member reached by a direct cast, so the chain should
            // already be limited to products. Comparing with a null argument through string.Equals
            // gives false rather than throwing.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                ((Produto)x.ProdutoServico).CodigoIMendes.Equals(codigoIMendes)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigosBarras(
            this ISpecification<ProdutoServicoEmpresa> specification, IEnumerable<string> codigosBarras)
        {
            // Reads the barcode through ProdutoServicoProxy on the base ProdutoServico without any
            // cast, so products and services are both tested. An empty list matches nothing. The
            // list is captured, not copied, so later changes to the caller's sequence affect
            // evaluation.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                codigosBarras.Contains(x.ProdutoServico.ProdutoServicoProxy.CodigoBarras)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorSubGrupo(
            this ISpecification<ProdutoServicoEmpresa> specification, string idSubGrupo)
        {
            // ObjectId.Parse runs inside the lambda. A malformed id therefore throws
            // FormatException when the predicate is evaluated or translated, not when this method
            // is called.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                x.ProdutoServico.SubGrupoReferencia.Equals(ObjectId.Parse(idSubGrupo))));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorTributacaoMunicipal(
            this ISpecification<ProdutoServicoEmpresa> specification, string idTributacaoMunicipal)
        {
            // TributacaoMunicipalReferencia is a ServicoEmpresa member. It is cast without a type
            // guard, unlike PorCodigoTributacaoMunicipio below, which tests with `is` first.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                ((ServicoEmpresa) x).TributacaoMunicipalReferencia.Equals(ObjectId.Parse(idTributacaoMunicipal))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorTributacaoEstadual(
            this ISpecification<ProdutoServicoEmpresa> specification, string idTributacaoEstadual)
        {
            // The state-tax filter and the two below cast to ProdutoEmpresa without an `is` test,
            // so they belong after a product-only filter such as Produto().
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                ((ProdutoEmpresa) x).TributacaoEstadualReferencia.Equals(ObjectId.Parse(idTributacaoEstadual))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorTributacaoIbsCbs(
            this ISpecification<ProdutoServicoEmpresa> specification, string idTributacaoIbsCbs)
        {
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                ((ProdutoEmpresa)x).TributacaoIbsCbsReferencia.Equals(ObjectId.Parse(idTributacaoIbsCbs))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorTributacaoIs(
            this ISpecification<ProdutoServicoEmpresa> specification, string idTributacaoIs)
        {
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                ((ProdutoEmpresa)x).TributacaoIsReferencia.Equals(ObjectId.Parse(idTributacaoIs))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorTributacaoFederal(
            this ISpecification<ProdutoServicoEmpresa> specification, string idTributacaoFederal)
        {
            // TributacaoFederalReferencia is on the base type, so this filter applies to products
            // and services alike.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                x.TributacaoFederalReferencia.Equals(ObjectId.Parse(idTributacaoFederal))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorEmpresa(
            this ISpecification<ProdutoServicoEmpresa> specification, string empresaReferencia)
        {
            // ObjectId.Parse is called per evaluation inside the lambda. A string that does not
            // hold a valid 24-hex-digit id throws FormatException at that point.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                x.EmpresaReferencia.Equals(ObjectId.Parse(empresaReferencia))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServico> AndSpecification(
            this ISpecification<ProdutoServico> spec1,
            ISpecification<ProdutoServico> spec2)
        {
            // Both AndSpecification overloads let two already-built specifications be joined with
            // extension syntax, as spec1.AndSpecification(spec2). There is one overload for
            // ProdutoServico and one for ProdutoServicoEmpresa.
            return new AndSpecification<ProdutoServico>(spec1, spec2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> AndSpecification(
            this ISpecification<ProdutoServicoEmpresa> spec1,
            ISpecification<ProdutoServicoEmpresa> spec2)
        {
            return new AndSpecification<ProdutoServicoEmpresa>(spec1, spec2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoInterno(string informacao)
        {
            // This is a root specification, and PorCodigoIfood starts its OR chain from it. The
            // internal code is compared exactly, with no trimming or padding of the stored value.
            return new DirectSpecification<ProdutoServicoEmpresa>(x => x.ProdutoServico.CodigoInterno.Equals(informacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorVendavel(
            this ISpecification<ProdutoServicoEmpresa> specification, bool vendavel)
        {
            // Filters on the company-level Vendavel flag, not on anything held in ProdutoServico.
            // Passing false selects the records that are not sellable.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x => x.Vendavel.Equals(vendavel)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorDataUltimaVendaDiferenteMinValue(
            this ISpecification<ProdutoServicoEmpresa> specification)
        {
            // The `is` test comes first, so services fail the predicate instead of hitting a bad
            // cast. default(DateTime) equals DateTime.MinValue, so a last-sale date that was never
            // set is excluded as well.
            return new AndSpecification<ProdutoServicoEmpresa>(specification,
                new DirectSpecification<ProdutoServicoEmpresa>(
                    x => x is ProdutoEmpresa && ((ProdutoEmpresa)x).Estoque.DataUltimaVenda != DateTime.MinValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> Produto(
            this ISpecification<ProdutoServicoEmpresa> specification)
        {
            // A pure type filter. Chaining it before the unguarded ProdutoEmpresa casts keeps
            // those casts applied only to product records.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> OrPorCodigoBarras(
            this ISpecification<ProdutoServicoEmpresa> specification, string informacao)
        {
            // Uses OR instead of AND, so each call widens the result: a record passes if it
            // matched the earlier chain or has exactly this barcode.
            return new OrSpecification<ProdutoServicoEmpresa>(specification, PorCodigoBarras(informacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoBarras(string informacao)
        {
            // A root with no incoming specification. The one-argument call in the extension
            // overload further down binds to this method, because the extension form needs a
            // specification first.
            return new DirectSpecification<ProdutoServicoEmpresa>(x =>
                ((Produto)x.ProdutoServico).CodigoBarras.Equals(informacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoIfood(string codigo)
        {
            // Null becomes an empty string and surrounding whitespace is removed. For example, "
            // 0012345 " becomes "0012345" before the internal-code match and the barcode
            // candidates are built.
            var codigoNormalizado = (codigo ?? string.Empty).Trim();

            // The chain has the shape ((CodigoInterno == code OR barcode == c1) OR barcode == c2)
            // ..., with one OR per candidate in the order they are produced. The first candidate
            // is always the normalized code itself.
            ISpecification<ProdutoServicoEmpresa> spec = PorCodigoInterno(codigoNormalizado);

            foreach (var candidato in CandidatosCodigoIfood(codigoNormalizado))
            {
                spec = spec.OrPorCodigoBarras(candidato);
            }

            return spec;
        }

        /// <summary>
        /// Takes object but immediately casts to string, so passing anything other than a string
        /// throws InvalidCastException. Its only caller here passes the normalized string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<string> CandidatosCodigoIfood(object codigo)
        {
            var codigoNormalizado = (string)codigo;
            // The unchanged code is always the first candidate, so a barcode stored exactly as
            // received is matched even when no other variant is produced.
            var candidatos = new List<string> { codigoNormalizado };

            var semZeros = codigoNormalizado.TrimStart('0');
            // Stops early for an all-zero or empty code, since semZeros is then empty, and for any
            // code containing a non-digit. char.IsDigit accepts any Unicode decimal digit, not
            // only 0-9. For example, "ABC01" and "000" each yield only themselves, and "" yields
            // [""].
            if (semZeros.Length == 0 || !codigoNormalizado.All(char.IsDigit))
            {
                return candidatos;
            }

            // Adds the form without leading zeros. For example, "0012345" adds "12345".
            candidatos.Add(semZeros);

            // Pads the stripped code with zeros to each of the lengths 8, 12, 13 and 14 that is
            // longer than it. For "12345" (length 5) this adds "00012345", "000000012345",
            // "0000000012345" and "00000000012345". A stripped code of 14 digits or more gets no
            // padded forms.
            candidatos.AddRange(new[] { 8, 12, 13, 14 }
                .Where(tamanho => tamanho > semZeros.Length)
                .Select(tamanho => semZeros.PadLeft(tamanho, '0')));

            // Distinct removes repeats while keeping first-seen order. For example, input
            // "00012345" equals its own 8-digit padding, so that string is offered only once.
            return candidatos.Distinct();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoBarrasArtificial()
        {
            // Matches barcodes that begin with the fixed prefix "789001". It casts to Produto
            // without a type guard.
            return new DirectSpecification<ProdutoServicoEmpresa>(
                x => ((Produto)x.ProdutoServico).CodigoBarras.StartsWith("789001"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorProdutoServicoEmpresaReferencia(
            this ISpecification<ProdutoServicoEmpresa> specification, ObjectId informacao)
        {
            // Matches a single record by its own Id, which is not the id of the linked
            // ProdutoServico.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x => x.Id.Equals(informacao)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoBarrasExistente(
            IEnumerable<string> codigosBarras)
        {
            // A root with no incoming specification. It tests the barcode read from Produto,
            // unlike PorCodigosBarras, which reads it through the proxy on any ProdutoServico. An
            // empty sequence matches nothing.
            return new DirectSpecification<ProdutoServicoEmpresa>(x =>
                codigosBarras.Contains(((Produto)x.ProdutoServico).CodigoBarras));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorProdutosServicosEmpresaReferencia(
            this ISpecification<ProdutoServicoEmpresa> specification, IEnumerable<ObjectId> informacao)
        {
            // Matches any record whose own Id is in the given set. The sequence is enumerated each
            // time the predicate is evaluated.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x => informacao.Contains(x.Id)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorProdutosServicosReferencia(
            this ISpecification<ProdutoServicoEmpresa> specification, IEnumerable<ObjectId> informacao)
        {
            // Matches against the linked ProdutoServico reference, not the record's own Id, so
            // several company records sharing one ProdutoServico can all match.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                informacao.Contains(x.ProdutoServicoReferencia)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorProdutosServicosReferencia(
            this ISpecification<ProdutoServicoEmpresa> specification, string produtoServicoReferencia)
        {
            // HelperObjectId.TryParseReferencia runs inside the lambda, so the string is converted
            // at evaluation time. Its result is compared with ProdutoServicoReferencia.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                x.ProdutoServicoReferencia.Equals(
                    HelperObjectId.TryParseReferencia(produtoServicoReferencia))));
        }

        /// <summary>
        /// The generic form keeps the element type, so a chain over a subtype such as
        /// ProdutoEmpresa stays typed as that subtype. For ProdutoServicoEmpresa itself, C# picks
        /// the non-generic overload above, because a non-generic candidate wins a tie with a
        /// generic one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> PorProdutosServicosReferencia<T>(
            this ISpecification<T> specification, string produtoServicoReferencia) where T : ProdutoServicoEmpresa
        {
            return new AndSpecification<T>(specification, new DirectSpecification<T>(x =>
                x.ProdutoServicoReferencia.Equals(
                    HelperObjectId.TryParseReferencia(produtoServicoReferencia))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoBarras(
            this ISpecification<ProdutoServicoEmpresa> specification, string informacao)
        {
            // ANDs the barcode root, unlike OrPorCodigoBarras, which ORs it. This narrows the
            // chain to one exact barcode.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, PorCodigoBarras(informacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorAtivo()
        {
            // A root that keeps only records whose linked ProdutoServico is active.
            // PorProdutoServicoAtivo is the chainable form that can also select inactive records.
            return new DirectSpecification<ProdutoServicoEmpresa>(x => x.ProdutoServico.Ativo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> AtivoComCondicaoEspecial()
        {
            // Requires both an active ProdutoServico and a CondicaoEspecial that is not null.
            // Records with an inactive item, or with no special condition, fail.
            return new DirectSpecification<ProdutoServicoEmpresa>(x =>
                x.ProdutoServico.Ativo && x.CondicaoEspecial != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorLocalizacao(
            this ISpecification<ProdutoServicoEmpresa> specification, string localizacaoReferencia)
        {
            // The `is` test makes services fail before the cast. The location id is parsed inside
            // the lambda, so a malformed string throws FormatException only when the predicate is
            // evaluated.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x).Localizacao.Id.Equals(
                                                                               ObjectId.Parse(
                                                                                   localizacaoReferencia)));

            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServico> PorTipoItem(this ISpecification<ProdutoServico> specification,
            int codigoTipoItem)
        {
            // This and the methods that follow work on ProdutoServico, the shared item, rather
            // than on the company-level record. They combine with each other through the
            // ProdutoServico AndSpecification overload.
            return new AndSpecification<ProdutoServico>(specification, new DirectSpecification<ProdutoServico>(x => x.TipoItem.Codigo.Equals(codigoTipoItem)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServico> PorGeneroItem(int codigoGeneroItem)
        {
            // Matches on the numeric Codigo of GeneroItem, where the method above uses TipoItem.
            return new DirectSpecification<ProdutoServico>(x => x.GeneroItem.Codigo.Equals(codigoGeneroItem));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServico> PorMarcaReferencia(string marcaReferencia)
        {
            // Guarded with `is`, so services never match a brand filter. Compare PorMarca above,
            // which casts unguarded on the company-level record.
            return new DirectSpecification<ProdutoServico>(x => x is Produto &&
                                                                ((Produto)x).Marca.Id.Equals(
                                                                    ObjectId.Parse(marcaReferencia)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServico> PorSubgrupoReferencia(string subgrupoReferencia)
        {
            // The subgroup id is parsed inside the lambda, so FormatException on a bad id surfaces
            // at evaluation, not at build time.
            return new DirectSpecification<ProdutoServico>(x =>
                x.SubGrupoReferencia.Equals(ObjectId.Parse(subgrupoReferencia)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServico> Ativo()
        {
            // A root for active ProdutoServico records. Chain further filters onto it with
            // AndSpecification or PorTipoItem.
            return new DirectSpecification<ProdutoServico>(x => x.Ativo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCest(
            this ISpecification<ProdutoServicoEmpresa> specification, string cest)
        {
            // Only ProdutoEmpresa records can match. Comparing with a null CEST argument gives
            // false through string.Equals instead of throwing.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .CodigoEspecificadorSubstituicaoTributaria
                                                                           .Equals(cest));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoTributacaoMunicipio(
            this ISpecification<ProdutoServicoEmpresa> specification, string codigoTributacaoMunicipio)
        {
            // Guarded for ServicoEmpresa, so product records fail this filter without a cast
            // error.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ServicoEmpresa &&
                                                                           ((ServicoEmpresa)x)
                                                                           .CodigoTributacaoMunicipio
                                                                           .Equals(codigoTributacaoMunicipio));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoBeneficioFiscalUf(
            this ISpecification<ProdutoServicoEmpresa> specification, string codigoBeneficioFiscalUf)
        {
            // This and the next three methods share one shape: an `is ProdutoEmpresa` test
            // followed by an Equals on one product-only field, all ANDed onto the incoming chain.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .CodigoBeneficioFiscalUf
                                                                           .Equals(codigoBeneficioFiscalUf));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoBeneficioFiscalPresumido(
            this ISpecification<ProdutoServicoEmpresa> specification, string codigoBeneficioPresumido)
        {
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .CodigoBeneficioFiscalCreditoPresumido
                                                                           .Equals(codigoBeneficioPresumido));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa>
            PorAjusteEInformacaoValorProvenienteDocumentoFiscal(
                this ISpecification<ProdutoServicoEmpresa> specification,
                string campoAjusteEInformacaoValorProvenienteDocumentoFiscalReferencia)
        {
            // The reference string is converted with HelperObjectId.TryParseReferencia inside the
            // lambda and compared with the stored reference.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia
                                                                           .Equals(HelperObjectId
                                                                               .TryParseReferencia(
                                                                                   campoAjusteEInformacaoValorProvenienteDocumentoFiscalReferencia)));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorPercentualCreditoPresumido(
            this ISpecification<ProdutoServicoEmpresa> specification, decimal percentualPresumido)
        {
            // Decimal Equals compares by value and ignores scale, so 1.5m matches a stored 1.50m.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .PercentualCreditoPresumido
                                                                           .Equals(percentualPresumido));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoInformacaoAdicional(
            this ISpecification<ProdutoServicoEmpresa> specification, string codigoInformacaoAdicional)
        {
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .CodigoInformacaoAdicionalUf
                                                                           .Equals(codigoInformacaoAdicional));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoItemIndiceParticipacaoMunicipio(
            this ISpecification<ProdutoServicoEmpresa> specification, string codigoItemIndiceParticipacaoMunicipio)
        {
            // Compares the stored code as a string, so equal values with different leading zeros
            // or padding do not match.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .CodigoItemIndiceParticipacaoMunicipio
                                                                           .Equals(
                                                                               codigoItemIndiceParticipacaoMunicipio));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorNcmNbs(
            this ISpecification<ProdutoServicoEmpresa> specification, string codigo)
        {
            // Reads NcmNbs.Codigo on the base type, so products and services are both filtered. It
            // expects NcmNbs to be set on each record.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x => x.NcmNbs.Codigo.Equals(codigo)));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorProdutoServicoAtivo(
            this ISpecification<ProdutoServicoEmpresa> specification, bool ativo)
        {
            // Unlike PorAtivo, this takes the wanted state, so passing false selects records whose
            // ProdutoServico is inactive.
            return new AndSpecification<ProdutoServicoEmpresa>(specification,
                new DirectSpecification<ProdutoServicoEmpresa>(x => x.ProdutoServico.Ativo.Equals(ativo)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorIndiceCalculoPrecoCusto(
            this ISpecification<ProdutoServicoEmpresa> specification, ObjectId indiceCalculoPrecoCusto)
        {
            // Compares the cost-index reference with Equals, while the sale-index filter below
            // uses the == operator on its reference.
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                x.CalculoPrecoCustoReferencia.Equals(indiceCalculoPrecoCusto)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorIndiceCalculoPrecoVenda(
            this ISpecification<ProdutoServicoEmpresa> specification, ObjectId indiceCalculoPrecoVenda)
        {
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x =>
                x.CalculoPrecoVendaReferencia == indiceCalculoPrecoVenda));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorReferenciaPrecoEtiqueta(
            this ISpecification<ProdutoServicoEmpresa> specification, int codigoReferenciaPrecoEtiqueta)
        {
            // Guarded for ProdutoEmpresa, then reads Codigo straight from ReferenciaPrecoEtiqueta,
            // so it expects that value to be set on each product record it tests.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .ReferenciaPrecoEtiqueta.Codigo ==
                                                                               codigoReferenciaPrecoEtiqueta);
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorBaseCalculoReferenciaPrecoEtiqueta(
            this ISpecification<ProdutoServicoEmpresa> specification, decimal baseCalculoReferenciaPrecoEtiqueta)
        {
            // ReferenciaPrecoEtiqueta is checked for null before its base value is read, so
            // product records without a label-price reference fail instead of being dereferenced.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .ReferenciaPrecoEtiqueta != null &&
                                                                           ((ProdutoEmpresa)x)
                                                                           .ReferenciaPrecoEtiqueta
                                                                           .BaseCalculoReferenciaPrecoEtiqueta ==
                                                                           baseCalculoReferenciaPrecoEtiqueta);
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorPercentualComissao(
            this ISpecification<ProdutoServicoEmpresa> specification, decimal percentualComissao)
        {
            // A decimal comparison on a product-only field. As with the other decimal filters, 10m
            // and 10.00m compare equal.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x).PercentualComissao
                                                                           .Equals(percentualComissao));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorLimiteDesconto(
            this ISpecification<ProdutoServicoEmpresa> specification, decimal limiteDesconto)
        {
            // Matches the exact discount limit, not a range. Only ProdutoEmpresa records can pass.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x).LimiteDesconto
                                                                           .Equals(limiteDesconto));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorDisponivelApp(
            this ISpecification<ProdutoServicoEmpresa> specification, bool disponivelApp)
        {
            // Passing false selects products not available in the app. Services fail either way
            // because of the `is` test.
            var spec = new DirectSpecification<ProdutoServicoEmpresa>(x => x is ProdutoEmpresa &&
                                                                           ((ProdutoEmpresa)x).DisponivelApp
                                                                           .Equals(disponivelApp));
            return new AndSpecification<ProdutoServicoEmpresa>(specification, spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ProdutoServicoEmpresa> PorPrecoReferencia(
            IEnumerable<ObjectId> precosReferencia)
        {
            // A root specification. A record matches when its PrecoReferencia is one of the given
            // ids, and an empty sequence matches nothing.
            return new DirectSpecification<ProdutoServicoEmpresa>(x => 
                precosReferencia.Contains(x.PrecoReferencia));
        }
    }
}
