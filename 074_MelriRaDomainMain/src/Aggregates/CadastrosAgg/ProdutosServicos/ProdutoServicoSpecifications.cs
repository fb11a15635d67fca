/*
 * Builds reusable query filters for products and services: each method wraps a lambda predicate in
 * a DirectSpecification or joins existing filters with AndSpecification/OrSpecification, so
 * callers compose them before a repository runs them. Most filters are over ProdutoServico, and
 * subtypes are picked with `is` checks against Produto, Servico, Medicamento and the other
 * classes. The `this` overloads let callers chain criteria fluently, for example
 * Ativo().PorTipo(tipo).PorSubGrupo(id), each call AND-ing or OR-ing one more condition onto the
 * one passed in. Date filters work through ObjectId ordering, because a MongoDB ObjectId begins
 * with its creation timestamp in seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public static class ProdutoServicoSpecifications
    {
        /// <summary>
        /// Base filter for active items; most Ativo* factories below AND their own condition onto
        /// this.
        /// </summary>
        public static ISpecification<ProdutoServico> Ativo()
        {
            return new DirectSpecification<ProdutoServico>(x => x.Ativo);
        }

        /// <summary>
        /// The `is` test also matches instances of any class that derives from Produto.
        /// </summary>
        public static ISpecification<ProdutoServico> PorAtivoProduto()
        {
            return new AndSpecification<ProdutoServico>(Ativo(), new DirectSpecification<ProdutoServico>(x => x is Produto));
        }

        public static ISpecification<ProdutoServico> PorAtivoServico()
        {
            return new AndSpecification<ProdutoServico>(Ativo(), new DirectSpecification<ProdutoServico>(x => x is Servico));
        }

        public static ISpecification<ProdutoServico> PorAtivoComposicao()
        {
            return new AndSpecification<ProdutoServico>(Ativo(), new DirectSpecification<ProdutoServico>(x => x is Composicao));
        }

        public static ISpecification<ProdutoServico> PorAtivoMedicamento()
        {
            return new AndSpecification<ProdutoServico>(Ativo(), new DirectSpecification<ProdutoServico>(x => x is Medicamento));
        }

        /// <summary>
        /// Looks up an active item from one free-text value that may be an id, an internal code or
        /// a barcode. The id test is added only when the text parses as an ObjectId, e.g. "7891000"
        /// is matched only against CodigoInterno and CodigoBarras, while a 24-character hex string
        /// is also compared with Id.
        /// </summary>
        public static ISpecification<ProdutoServico> AtivoPorIdCodigoInternoCodigoBarras(string informacao)
        {
            ISpecification<ProdutoServico> orSpecification;

            var specificationCodigosInternosBarras =
                new OrSpecification<ProdutoServico>(CodigoInterno(informacao), CodigoBarras(informacao));

            // The parsed id is captured by the lambda, so the comparison uses a typed ObjectId
            // rather than the raw string.
            if (ObjectId.TryParse(informacao, out ObjectId id))
                orSpecification = new OrSpecification<ProdutoServico>(new DirectSpecification<ProdutoServico>(x => x.Id.Equals(id)), specificationCodigosInternosBarras);
            else
                orSpecification = specificationCodigosInternosBarras;

            // Active is required in both branches; the OR group sits inside the AND, so an
            // inactive item never matches even if its code matches.
            return new AndSpecification<ProdutoServico>(Ativo(), orSpecification);
        }

        public static ISpecification<ProdutoServico> AtivoPesavel()
        {
            return new AndSpecification<ProdutoServico>(Ativo(), Pesavel());
        }

        public static ISpecification<ProdutoServico> Pesavel()
        {
            // The type test comes first so the && stops before the cast for anything that is not a
            // Produto.
            return new DirectSpecification<ProdutoServico>(x => x is Produto && ((Produto)x).Pesavel);
        }

        public static ISpecification<Produto> AtivoComCodigoBarraPreenchido()
        {
            return new AndSpecification<Produto>(new DirectSpecification<Produto>(x => x.Ativo), CodigoBarraPreenchido());
        }

        public static ISpecification<Produto> CodigoBarraPreenchido()
        {
            // Null and "" are both treated as not filled in.
            return new DirectSpecification<Produto>(x => !String.IsNullOrEmpty(x.CodigoBarras));
        }

        public static ISpecification<ProdutoServico> CodigoInterno(string informacao)
        {
            return new DirectSpecification<ProdutoServico>(x => x.CodigoInterno.Equals(informacao));
        }

        public static ISpecification<ProdutoServico> CodigoBarras(string informacao)
        {
            return new DirectSpecification<ProdutoServico>(x => ((Produto)x).CodigoBarras.Equals(informacao));
        }

        /// <summary>
        /// Widens an existing filter: an item passes if it already matched, or if its Id equals the
        /// parsed value.
        /// </summary>
        public static ISpecification<ProdutoServico> OrPorProdutoServicoId(this ISpecification<ProdutoServico> specification, string informacao)
        {
            return new OrSpecification<ProdutoServico>(specification, PorProdutoServicoId(informacao));
        }

        public static ISpecification<ProdutoServico> OrPorCodigoBarras(this ISpecification<ProdutoServico> specification, string informacao)
        {
            return new OrSpecification<ProdutoServico>(specification, PorCodigoBarras(informacao));
        }

        /// <summary>
        /// Matches items whose NcmNbs code is one of the given codes; an empty collection matches
        /// nothing.
        /// </summary>
        public static ISpecification<ProdutoServicoEmpresa> PorCodigoNcmNbs(IEnumerable<string> codigosNcmNbs)
        {
            return new DirectSpecification<ProdutoServicoEmpresa>(x => codigosNcmNbs.Contains(x.NcmNbs.Codigo));
        }

        /// <summary>
        /// Only a null CodigoAbcFarma passes; an empty string counts as present.
        /// </summary>
        public static ISpecification<ProdutoServico> SemCodigoAbcFarma(this ISpecification<ProdutoServico> specification)
        {
            return new AndSpecification<ProdutoServico>(specification, new DirectSpecification<ProdutoServico>(x => ((Medicamento)x).CodigoAbcFarma == null));
        }

        public static ISpecification<ProdutoServico> SemCodigoGuiaDaFarmacia(this ISpecification<ProdutoServico> specification)
        {
            return new AndSpecification<ProdutoServico>(specification, new DirectSpecification<ProdutoServico>(x => ((Medicamento)x).CodigoGuiaDaFarmacia == null));
        }

        /// <summary>
        /// Same predicate as CodigoBarras; the OrPorCodigoBarras extension is built on this one.
        /// </summary>
        public static ISpecification<ProdutoServico> PorCodigoBarras(string informacao)
        {
            return new DirectSpecification<ProdutoServico>(x => ((Produto)x).CodigoBarras.Equals(informacao));
        }

        public static ISpecification<ProdutoServico> OrPorCodigoIMendes(this ISpecification<ProdutoServico> specification, string informacao)
        {
            return new OrSpecification<ProdutoServico>(specification, PorCodigoIMendes(informacao));
        }

        public static ISpecification<ProdutoServico> PorCodigoIMendes(string informacao)
        {
            return new DirectSpecification<ProdutoServico>(x => ((Produto)x).CodigoIMendes.Equals(informacao));
        }

        public static ISpecification<ProdutoServico> PorProdutoServicoId(string informacao)
        {
            ObjectId.TryParse(informacao, out ObjectId referencia);

            return new DirectSpecification<ProdutoServico>(x => x.Id.Equals(referencia));
        }

        /// <summary>
        /// Only Produto instances can match, since Marca exists on the Produto cast; services are
        /// rejected by the type test before the cast.
        /// </summary>
        public static ISpecification<ProdutoServico> AtivoPorMarca(ObjectId marcaReferencia)
        {
            return new AndSpecification<ProdutoServico>(Ativo(), new DirectSpecification<ProdutoServico>(x => x is Produto && ((Produto)x).Marca.Id.Equals(marcaReferencia)));
        }

        public static ISpecification<ProdutoServico> AtivoPorLinha(ObjectId linhaReferencia)
        {
            return new AndSpecification<ProdutoServico>(Ativo(), new DirectSpecification<ProdutoServico>(x => x is Produto && ((Produto)x).Linha.Id.Equals(linhaReferencia)));
        }

        public static ISpecification<ProdutoServico> AtivoPorSubGrupo(ObjectId subGrupoReferencia)
        {
            // Unlike AtivoPorMarca and AtivoPorLinha, this compares the reference stored on
            // ProdutoServico itself, so services can match too.
            return new AndSpecification<ProdutoServico>(Ativo(), new DirectSpecification<ProdutoServico>(x => x.SubGrupoReferencia.Equals(subGrupoReferencia)));
        }

        public static ISpecification<ProdutoServico> Composicao(this ISpecification<ProdutoServico> specification)
        {
            return new AndSpecification<ProdutoServico>(specification, new DirectSpecification<ProdutoServico>(x => x is Composicao));
        }

        public static ISpecification<ProdutoServico> PorMedicamento(this ISpecification<ProdutoServico> specification)
        {
            return new AndSpecification<ProdutoServico>(specification, new DirectSpecification<ProdutoServico>(x => x is Medicamento));
        }

        /// <summary>
        /// Keeps medications whose therapeutic class is any type other than NaoInformado.
        /// </summary>
        public static ISpecification<ProdutoServico> PorClasseTerapeuticaDiferenteNaoInformado(this ISpecification<ProdutoServico> specification)
        {
            return new AndSpecification<ProdutoServico>(specification, new DirectSpecification<ProdutoServico>(x => !(((Medicamento)x).ClasseTerapeutica is NaoInformado)));
        }

        /// <summary>
        /// Turns a date into an ObjectId whose timestamp is 23:59:59 UTC on that day, so `Id &lt;=
        /// idData` keeps items created up to the end of that day. Only Year, Month and Day of the
        /// input are used, e.g. 2024-03-05 14:10 local becomes 2024-03-05 23:59:59 UTC.
        /// </summary>
        public static ISpecification<ProdutoServico> AtivoPorDataInclusaoMenorIgual(DateTime data)
        {
            var idData = ObjectId.GenerateNewId(new DateTime(data.Year, data.Month, data.Day, 23, 59, 59, DateTimeKind.Utc));

            return new AndSpecification<ProdutoServico>(Ativo(), new DirectSpecification<ProdutoServico>(x => x.Id <= idData));
        }

        /// <summary>
        /// Same ObjectId comparison as above, but the cutoff comes from ToFinalDia on the input and
        /// no Ativo condition is added.
        /// </summary>
        public static ISpecification<ProdutoServico> PorDataInclusaoMenorIgual(DateTime data)
        {
            var finalDia = data.ToFinalDia();

            var idData = ObjectId.GenerateNewId(finalDia);

            return new DirectSpecification<ProdutoServico>(x => x.Id <= idData);
        }

        public static ISpecification<ProdutoServico> PorDataInclusaoMenorIgual(this ISpecification<ProdutoServico> specification, DateTime data)
        {
            return new AndSpecification<ProdutoServico>(specification, PorDataInclusaoMenorIgual(data));
        }

        public static ISpecification<ProdutoServico> PorTipoItemDiferente(int tipoItem)
        {
            // Compares the numeric Codigo of TipoItem, so items with any other code pass.
            return new DirectSpecification<ProdutoServico>(x => x.TipoItem.Codigo != tipoItem);
        }

        public static ISpecification<ProdutoServico> PorTipoItemDiferente(this ISpecification<ProdutoServico> specification, int tipoItem)
        {
            return new AndSpecification<ProdutoServico>(specification, PorTipoItemDiferente(tipoItem));
        }

        public static ISpecification<ProdutoServico> PorTipo(this ISpecification<ProdutoServico> specification, TipoProdutoServico tipo)
        {
            return new AndSpecification<ProdutoServico>(specification, PorTipo(tipo));
        }

        /// <summary>
        /// Maps a TipoProdutoServico to a subtype filter. The Produto case excludes Medicamento,
        /// Composicao, Combustivel, GLP, DerivadoPetroleo, Decomposicao and ProdutoProduzido,
        /// leaving items with no other listed type. Any enum value not listed falls to the default,
        /// which matches everything, so chaining it leaves the incoming filter unchanged.
        /// </summary>
        public static ISpecification<ProdutoServico> PorTipo(TipoProdutoServico tipo)
        {
            switch (tipo)
            {
                case TipoProdutoServico.Produto:
                    return new DirectSpecification<ProdutoServico>(p => p is Produto && (!(p is Medicamento) && !(p is Composicao) && !(p is Combustivel) && !(p is GLP) && !(p is DerivadoPetroleo) && !(p is Decomposicao) && !(p is ProdutoProduzido)));
                case TipoProdutoServico.Servico:
                    return new DirectSpecification<ProdutoServico>(p => p is Servico);
                case TipoProdutoServico.Medicamento:
                    return new DirectSpecification<ProdutoServico>(p => p is Medicamento);
                case TipoProdutoServico.Composicao:
                    return new DirectSpecification<ProdutoServico>(p => p is Composicao);
                case TipoProdutoServico.Vasilhame:
                    return new DirectSpecification<ProdutoServico>(p => p is Vasilhame);
                case TipoProdutoServico.Combustivel:
                    return new DirectSpecification<ProdutoServico>(p => p is Combustivel);
                case TipoProdutoServico.GLP:
                    return new DirectSpecification<ProdutoServico>(p => p is GLP);
                case TipoProdutoServico.DerivadoPetroleo:
                    // Items that are also Combustivel or GLP are left out here so they are picked
                    // up only by their own cases.
                    return new DirectSpecification<ProdutoServico>(p => p is DerivadoPetroleo && (!(p is Combustivel) && !(p is GLP)));
                case TipoProdutoServico.Decomposicao:
                    return new DirectSpecification<ProdutoServico>(p => p is Decomposicao);
                case TipoProdutoServico.ProdutoProduzido:
                    return new DirectSpecification<ProdutoServico>(p => p is ProdutoProduzido);
                default:
                    return new DirectSpecification<ProdutoServico>(p => true);
            }
        }

        public static ISpecification<ProdutoServico> PorTipoExato(this ISpecification<ProdutoServico> specification, int tipo)
        {
            return new AndSpecification<ProdutoServico>(specification, PorTipoExato(tipo));
        }

        /// <summary>
        /// Integer form of PorTipo with the same predicates: 1 Produto, 2 Servico, 3 Medicamento, 4
        /// Composicao, 5 Combustivel, 6 GLP, 7 DerivadoPetroleo, 8 Decomposicao, 9
        /// ProdutoProduzido, 10 Vasilhame. For example, 7 keeps a DerivadoPetroleo item only if it
        /// is neither Combustivel nor GLP. Any other number matches everything.
        /// </summary>
        private static ISpecification<ProdutoServico> PorTipoExato(int tipo)
        {
            switch (tipo)
            {
                case 1:
                    return new DirectSpecification<ProdutoServico>(p => p is Produto && (!(p is Medicamento) && !(p is Composicao) && !(p is Combustivel) && !(p is GLP) && !(p is DerivadoPetroleo) && !(p is Decomposicao) && !(p is ProdutoProduzido)));
                case 2:
                    return new DirectSpecification<ProdutoServico>(p => p is Servico);
                case 3:
                    return new DirectSpecification<ProdutoServico>(p => p is Medicamento);
                case 4:
                    return new DirectSpecification<ProdutoServico>(p => p is Composicao);
                case 10:
                    return new DirectSpecification<ProdutoServico>(p => p is Vasilhame);
                case 5:
                    return new DirectSpecification<ProdutoServico>(p => p is Combustivel);
                case 6:
                    return new DirectSpecification<ProdutoServico>(p => p is GLP);
                case 7:
                    return new DirectSpecification<ProdutoServico>(p => p is DerivadoPetroleo && (!(p is Combustivel) && !(p is GLP)));
                case 8:
                    return new DirectSpecification<ProdutoServico>(p => p is Decomposicao);
                case 9:
                    return new DirectSpecification<ProdutoServico>(p => p is ProdutoProduzido);
                default:
                    return new DirectSpecification<ProdutoServico>(p => true);
            }
        }

        /// <summary>
        /// Works on ProdutoServicoEmpresa, checking the type of the ProdutoServico it references.
        /// </summary>
        public static ISpecification<ProdutoServicoEmpresa> PorTipoProduto(this ISpecification<ProdutoServicoEmpresa> specification)
        {
            return new AndSpecification<ProdutoServicoEmpresa>(specification, new DirectSpecification<ProdutoServicoEmpresa>(x => x.ProdutoServico is Produto));
        }

        public static ISpecification<ProdutoServico> PorClasseTerapeutica(this ISpecification<ProdutoServico> specification, ClasseTerapeutica classeTerapeutica)
        {
            return new AndSpecification<ProdutoServico>(specification, PorClasseTerapeutica(classeTerapeutica));
        }

        /// <summary>
        /// The class is checked in order with HelperObject.Is: SujeitoAControleEspecial selects
        /// controlled medications; any other value that is not NaoInformado selects Antimicrobiano;
        /// NaoInformado selects medications with no class. So passing any third class type still
        /// filters on Antimicrobiano.
        /// </summary>
        private static ISpecification<ProdutoServico> PorClasseTerapeutica(object classeTerapeutica)
        {
            if (HelperObject.Is<SujeitoAControleEspecial>(classeTerapeutica))
                return new DirectSpecification<ProdutoServico>(x => ((Medicamento)x).ClasseTerapeutica is SujeitoAControleEspecial);
            else if (!HelperObject.Is<NaoInformado>(classeTerapeutica))
                return new DirectSpecification<ProdutoServico>(x => ((Medicamento)x).ClasseTerapeutica is Antimicrobiano);
            else
                return new DirectSpecification<ProdutoServico>(x => ((Medicamento)x).ClasseTerapeutica is NaoInformado);
        }

        public static ISpecification<ProdutoServico> PorSubGrupo(this ISpecification<ProdutoServico> specification, ObjectId subgrupoReferencia)
        {
            return new AndSpecification<ProdutoServico>(specification, PorSubGrupo(subgrupoReferencia));
        }

        /// <summary>
        /// Matches on SubGrupoReferencia with no Ativo condition; the extension overload above ANDs
        /// it onto an existing filter.
        /// </summary>
        public static ISpecification<ProdutoServico> PorSubGrupo(ObjectId subgrupoReferencia)
        {
            return new DirectSpecification<ProdutoServico>(x => x.SubGrupoReferencia.Equals(subgrupoReferencia));
        }
    }
}
