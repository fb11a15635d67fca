using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public static class LogAlteracaoComponenteSpecification
    {
        /// <summary>
        /// Retorna a combinação da specifica PorDataHoraEmissao com a especification passada como parametro.
        /// </summary>
        public static ISpecification<LogComponenteAlterado> PorDataHoraEmissao(
            this ISpecification<LogComponenteAlterado> spedSpecification, DateTime dataInicial, DateTime dataFinal)
        {
            // The start day is exclusive and the end day inclusive: with a range of 1 to 3 March,
            // records at exactly 1 March 00:00 are left out, but all of 3 March is kept.
            return new AndSpecification<LogComponenteAlterado>(spedSpecification,
                new DirectSpecification<LogComponenteAlterado>(x => x.DataHora > dataInicial.Date && x.DataHora <= dataFinal.ToFinalDia()));
        }

        /// <summary>
        /// Retorna a specification dos logs da composição com a referência passada como parametro.
        /// </summary>
        public static ISpecification<LogComponenteAlterado> PorProdutoServicoEmpresaReferencia(
            ObjectId produtoServicoEmpresaReferencia)
        {
            // Matches only logs whose ComposicaoReferencia is equal to the given ObjectId.
            return new DirectSpecification<LogComponenteAlterado>(x => x.ComposicaoReferencia.Equals(produtoServicoEmpresaReferencia));
        }
    }
}
