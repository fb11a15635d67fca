/*
 * Collects a state and one PercentualReformaTributaria per taxpayer category through chained
 * setters, then Criar builds a UFTributacaoReformaTributaria from them. Each setter stores its
 * argument in its own field and returns this same factory, so calls can be chained in any order.
 * Calling a setter again overwrites the earlier value. No setter checks its argument, and any
 * setter left uncalled leaves its field null, which Criar passes on unchanged.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria
{
    public class UFTributacaoReformaTributariaFactory
    {
        /// <summary>
        /// Filled by SetarUf from a lookup by IBGE code; stays null if SetarUf is never called.
        /// </summary>
        private UF _uf;
        private PercentualReformaTributaria _naoContribuinte;
        private PercentualReformaTributaria _contribuinte;
        private PercentualReformaTributaria _industria;
        private PercentualReformaTributaria _publico;
        private PercentualReformaTributaria _produtorRuralPessoaFisica;
        private PercentualReformaTributaria _produtorRuralPessoaJuridica;
        private PercentualReformaTributaria _contribuinteSimplesNacional;
        private PercentualReformaTributaria _industriaSimplesNacional;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarUf(int codigoIbge)
        {
            // The lookup runs when SetarUf is called, not when Criar runs.
            _uf = UFValueObjectService.ObterPorCodigoIbge(codigoIbge);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarPercentualParaNaoContribuinte(PercentualReformaTributaria naoContribuinte)
        {
            _naoContribuinte = naoContribuinte;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarPercentualParaContribuinte(PercentualReformaTributaria contribuinte)
        { 
            _contribuinte = contribuinte;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarPercentualParaContribuinteSimplesNacional(PercentualReformaTributaria contribuinteSimplesNacional)
        { 
            _contribuinteSimplesNacional = contribuinteSimplesNacional;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarPercentualParaIndustria(PercentualReformaTributaria industria)
        { 
            _industria = industria;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarPercentualParaIndustriaSimplesNacional(PercentualReformaTributaria industriaSimplesNacional)
        { 
            _industriaSimplesNacional = industriaSimplesNacional;

            return this;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarPercentualParaPublico(PercentualReformaTributaria publico)
        { 
            _publico = publico;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarPercentualParaProdutorRuralPessoaFisica(PercentualReformaTributaria produtorRuralPessoaFisica)
        { 
            _produtorRuralPessoaFisica = produtorRuralPessoaFisica;

            return this;
        }
               
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributariaFactory SetarPercentualParaProdutorRuralPessoaJuridica(PercentualReformaTributaria produtorRuralPessoaJuridica)
        { 
            _produtorRuralPessoaJuridica = produtorRuralPessoaJuridica;

            return this;
        }

        /// <summary>
        /// Can be called more than once; each call builds a new object from the fields as they
        /// stand at that moment, so setters called between two calls affect only the later result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UFTributacaoReformaTributaria Criar()
        {
            // The argument order differs from the setter order: the industry Simples Nacional
            // value comes before the public value, and the contributor Simples Nacional value
            // comes after it. The values must stay in the order the constructor expects, because
            // swapping two of them would still compile while giving a category the wrong
            // percentage.
            return new UFTributacaoReformaTributaria(_uf, _naoContribuinte, _contribuinte, _industria, _industriaSimplesNacional, _publico, _contribuinteSimplesNacional, _produtorRuralPessoaFisica, _produtorRuralPessoaJuridica);
        }
    }
}
