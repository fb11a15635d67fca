/*
 * Collects a state and one rate per recipient category through chained setters, then builds a
 * UFTributacao from them. Each setter stores its argument and returns the same factory, so calls
 * can be chained in any order. A repeated call replaces the earlier value. Nothing is checked
 * while collecting, so a category that is never set reaches Criar with its field's default value.
 * The state is resolved from its IBGE code when SetarUf runs, not at build time.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    public class UFTributacaoFactory
    {
        /// <summary>
        /// Filled only by SetarUf; it keeps its default value if that setter is never called.
        /// </summary>
        private UF _uf;
        /// <summary>
        /// Each rate field is written only by its own setter and read only by Criar.
        /// </summary>
        private Percentual _percentualNaoContribuinte;
        private Percentual _percentualContribuinte;
        private Percentual _percentualIndustria;
        private Percentual _percentualIndustriaSimplesNacional;
        private Percentual _percentualPublico;
        private Percentual _percentualContribuinteSimplesNacional;
        private Percentual _percentualProdutorRuralPF;
        private Percentual _percentualProdutorRuralPJ;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarUf(int codigoIbge)
        {
            // The lookup happens here, so changing the code later requires calling SetarUf again
            // rather than just rebuilding.
            _uf = UFValueObjectService.ObterPorCodigoIbge(codigoIbge);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarPercentualParaNaoContribuinte(Percentual naoContribuinte)
        {
            _percentualNaoContribuinte = naoContribuinte;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarPercentualParaContribuinte(Percentual contribuinte)
        {
            _percentualContribuinte = contribuinte;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarPercentualParaContribuinteSimplesNacional(
            Percentual contribuinteSimplesNacional)
        {
            _percentualContribuinteSimplesNacional = contribuinteSimplesNacional;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarPercentualParaIndustria(Percentual industria)
        {
            _percentualIndustria = industria;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarPercentualParaIndustriaSimplesNacional(
            Percentual industriaSimplesNacional)
        {
            _percentualIndustriaSimplesNacional = industriaSimplesNacional;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarPercentualParaPublico(Percentual publico)
        {
            _percentualPublico = publico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarPercentualParaProdutorRuralPessoaFisica(
            Percentual produtorRuralPessoaFisica)
        {
            _percentualProdutorRuralPF = produtorRuralPessoaFisica;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoFactory SetarPercentualParaProdutorRuralPessoaJuridica(
            Percentual produtorRuralPessoaJuridica)
        {
            _percentualProdutorRuralPJ = produtorRuralPessoaJuridica;
            return this;
        }

        /// <summary>
        /// Fields are not cleared. Calling Criar again on the same factory builds another
        /// UFTributacao from the same values plus any setters called since.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacao Criar()
        {
            // The simples nacional contributor rate is passed after the public rate, unlike the
            // field order above. These rate arguments all share the Percentual type, so a swapped
            // position would still compile and give a rate to the wrong category.
            return new UFTributacao(_uf, _percentualNaoContribuinte, _percentualContribuinte, _percentualIndustria, _percentualIndustriaSimplesNacional, _percentualPublico, _percentualContribuinteSimplesNacional, _percentualProdutorRuralPF, _percentualProdutorRuralPJ);
        }
    }
}
