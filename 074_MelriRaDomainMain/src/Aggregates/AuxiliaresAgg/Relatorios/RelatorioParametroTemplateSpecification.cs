using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    /// <summary>
    /// Classe estática para auxiliar a criação de especificações relacionadas a classe RelatorioParametroTemplate
    /// </summary>
    public static class RelatorioParametroTemplateSpecification
    {
        /// <summary>
        /// Obtém todos os RelatorioParametroTemplate
        /// </summary>
        /// <returns>Specification com Expression contendo true, para retornar todos os registros</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<RelatorioParametroTemplate> Todos()
        {
            // The constant true predicate matches every RelatorioParametroTemplate, so this
            // specification filters nothing and can serve as a neutral starting point for PorNome.
            return new DirectSpecification<RelatorioParametroTemplate>(x => true);
        }

        /// <summary>
        /// Obtém todos os RelatorioParametroTemplate de acordo com a identificação do módulo dos relatório
        /// </summary>
        /// <param name="identificacaoModuloRelatorio">Identificação do módulo do relatório</param>
        /// <returns>Specification com Expression contendo a consulta</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<RelatorioParametroTemplate> PorIdentificacaoModuloRelatorio(string identificacaoModuloRelatorio)
        {
            // Comparison uses string.Equals, which is ordinal and case-sensitive when run in
            // memory, so "Vendas" does not match "vendas". A template whose
            // IdentificacaoModuloRelatorio is null would throw here if evaluated in memory.
            return new DirectSpecification<RelatorioParametroTemplate>(x => 
                x.IdentificacaoModuloRelatorio.Equals(identificacaoModuloRelatorio));
        }

        /// <summary>
        /// Adiciona na especificação a busca por nome
        /// </summary>
        /// <param name="specification">Especificação que já contém parâmetros de consulta previamente setados</param>
        /// <param name="nome">Nome do parametro do relatório</param>
        /// <returns>Especificação com a nova consulta</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RelatorioParametroTemplate> PorNome(this ISpecification<RelatorioParametroTemplate> specification,
            string nome)
        {
            // The new name test is combined with AND, so each call narrows the earlier
            // specification. Chaining PorNome twice with different names matches nothing.
            return new AndSpecification<RelatorioParametroTemplate>(specification,
                new DirectSpecification<RelatorioParametroTemplate>(x => x.Nome.Equals(nome)));
        }
    }
}
