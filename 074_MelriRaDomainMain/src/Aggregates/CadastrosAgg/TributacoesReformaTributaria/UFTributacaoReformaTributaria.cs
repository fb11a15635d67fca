/*
 * Holds one UF together with eight percentage slots, one per buyer classification, where only UF
 * and the NaoContribuinte slot are required by the checking constructor. ObterPercentual reads a
 * slot by classification and falls back to NaoContribuinte. Slots are written either one at a
 * time, only while empty, or all at once with one value. Other methods forward a list of fiscal
 * operations or a base-calculation percentage to every non-null slot. Chave builds a text key from
 * the UF and the NaoContribuinte slot alone, so both must be set before it is read.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria
{
    public class UFTributacaoReformaTributaria
    {
        public UFTributacaoReformaTributaria(UF uf, PercentualReformaTributaria naoContribuinte,
            PercentualReformaTributaria contribuinte = null, PercentualReformaTributaria industria = null,
            PercentualReformaTributaria industriaSimplesNacional = null, PercentualReformaTributaria publico = null,
            PercentualReformaTributaria contribuinteSimplesNacional = null, PercentualReformaTributaria produtorRuralPessoaFisica = null,
            PercentualReformaTributaria produtorRuralPessoaJuridica = null)
        {
            // Only uf and naoContribuinte are checked; every other slot may stay null. nameof(Uf)
            // makes the error message name the property rather than the parameter.
            AssertionConcern.AssertArgumentNotNull(uf, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Uf), this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(naoContribuinte, string.Format(Messages.exception_NaoPodeSerNulo, nameof(NaoContribuinte), this.GetType().Name));

            Uf = uf;
            NaoContribuinte = naoContribuinte;
            Contribuinte = contribuinte;
            Industria = industria;
            IndustriaSimplesNacional = industriaSimplesNacional;
            Publico = publico;
            ContribuinteSimplesNacional = contribuinteSimplesNacional;
            ProdutorRuralPessoaFisica = produtorRuralPessoaFisica;
            ProdutorRuralPessoaJuridica = produtorRuralPessoaJuridica;
        }

        /// <summary>
        /// Skips both checks, so Uf and all slots start null; reading Chave on such an instance
        /// throws NullReferenceException until Uf and NaoContribuinte are set.
        /// </summary>
        public UFTributacaoReformaTributaria()
        {
        }

        /// <summary>
        /// The setters are protected, so after construction the slots change only through the
        /// methods below or a subclass.
        /// </summary>
        public virtual UF Uf { get; protected set; }
        public virtual PercentualReformaTributaria NaoContribuinte { get; protected set; }
        public virtual PercentualReformaTributaria Contribuinte { get; protected set; }
        public virtual PercentualReformaTributaria Industria { get; protected set; }
        public virtual PercentualReformaTributaria IndustriaSimplesNacional { get; protected set; }
        public virtual PercentualReformaTributaria Publico { get; protected set; }
        public virtual PercentualReformaTributaria ProdutorRuralPessoaFisica { get; protected set; }
        public virtual PercentualReformaTributaria ProdutorRuralPessoaJuridica { get; protected set; }
        public virtual PercentualReformaTributaria ContribuinteSimplesNacional { get; protected set; }

        /// <summary>
        /// Checks run in a fixed order and the first match returns. There is no test for
        /// NaoContribuinte, so it and any unlisted classification fall through to the last line. A
        /// matched slot is returned even when null: an Industria classification with no Industria
        /// value yields null, not NaoContribuinte.
        /// </summary>
        public virtual PercentualReformaTributaria ObterPercentual(Classificacao classificacao)
        {
            if (classificacao.Is<Contribuinte>())
                return Contribuinte;

            if (classificacao.Is<Industria>())
                return Industria;

            if (classificacao.Is<IndustriaSimplesNacional>())
                return IndustriaSimplesNacional;

            if (classificacao.Is<Publico>())
                return Publico;

            if (classificacao.Is<ContribuinteSimplesNacional>())
                return ContribuinteSimplesNacional;

            if (classificacao.Is<ProdutorRuralPessoaFisica>())
                return ProdutorRuralPessoaFisica;

            if (classificacao.Is<ProdutorRuralPessoaJuridica>())
                return ProdutorRuralPessoaJuridica;

            return NaoContribuinte;
        }

        /// <summary>
        /// A filled slot is never overwritten, so calling twice with different values keeps the
        /// first. The checks have no else, so each one is evaluated. Unlike ObterPercentual,
        /// NaoContribuinte has its own test, and a classification matching none of the eight
        /// changes nothing. Passing null leaves the slot empty.
        /// </summary>
        public virtual void SetarTributacaoSomenteQuandoVazia(Classificacao classificacao, PercentualReformaTributaria percentual)
        {
            if (classificacao.Is<Contribuinte>() && Contribuinte.IsNull())
                Contribuinte = percentual;

            if (classificacao.Is<Industria>() && Industria.IsNull())
                Industria = percentual;

            if (classificacao.Is<IndustriaSimplesNacional>() && IndustriaSimplesNacional.IsNull())
                IndustriaSimplesNacional = percentual;

            if (classificacao.Is<Publico>() && Publico.IsNull())
                Publico = percentual;

            if (classificacao.Is<ContribuinteSimplesNacional>() && ContribuinteSimplesNacional.IsNull())
                ContribuinteSimplesNacional = percentual;

            if (classificacao.Is<NaoContribuinte>() && NaoContribuinte.IsNull())
                NaoContribuinte = percentual;

            if (classificacao.Is<ProdutorRuralPessoaFisica>() && ProdutorRuralPessoaFisica.IsNull())
                ProdutorRuralPessoaFisica = percentual;

            if (classificacao.Is<ProdutorRuralPessoaJuridica>() && ProdutorRuralPessoaJuridica.IsNull())
                ProdutorRuralPessoaJuridica = percentual;
        }

        /// <summary>
        /// Overwrites all eight slots, filled or not, with the same reference. Because the
        /// parameter type accepts null defaults it is a reference type, so every slot then shares
        /// one object and a change made through one slot shows in all of them.
        /// </summary>
        public virtual void SetarTributacaoNaoContribuinteParaDemaisTiposDePessoa(PercentualReformaTributaria percentual)
        {
            NaoContribuinte = percentual;
            Contribuinte = percentual;
            Industria = percentual;
            IndustriaSimplesNacional = percentual;
            Publico = percentual;
            ContribuinteSimplesNacional = percentual;
            ProdutorRuralPessoaFisica = percentual;
            ProdutorRuralPessoaJuridica = percentual;
        }

        /// <summary>
        /// The null-conditional calls skip empty slots. After
        /// SetarTributacaoNaoContribuinteParaDemaisTiposDePessoa all slots hold one object, which
        /// then receives this call eight times.
        /// </summary>
        public virtual void PreencherOperacaoFiscal(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            NaoContribuinte?.PreencherOperacaoFiscal(operacoesFiscais);
            Contribuinte?.PreencherOperacaoFiscal(operacoesFiscais);
            Industria?.PreencherOperacaoFiscal(operacoesFiscais);
            IndustriaSimplesNacional?.PreencherOperacaoFiscal(operacoesFiscais);
            Publico?.PreencherOperacaoFiscal(operacoesFiscais);
            ContribuinteSimplesNacional?.PreencherOperacaoFiscal(operacoesFiscais);
            ProdutorRuralPessoaFisica?.PreencherOperacaoFiscal(operacoesFiscais);
            ProdutorRuralPessoaJuridica?.PreencherOperacaoFiscal(operacoesFiscais);
        }

        /// <summary>
        /// Only NaoContribuinte and the UF feed the key; the other seven slots never change it.
        /// Values are joined with no separator, and a percentage whose interface the slot does not
        /// implement adds 0. Decimals keep their scale, so 18.00m adds "18.00" while 18m adds "18".
        /// For example, a slot implementing only IPercentualIcms with 18 adds "18", then "0" for
        /// each of the next six percentages, then the CFOP code, then a final "0".
        /// NaoContribuinte.SituacaoTributaria and OperacaoFiscal.Cfop must be non-null, or this
        /// throws.
        /// </summary>
        public virtual string Chave =>
            $"{Uf.Sigla}{NaoContribuinte.SituacaoTributaria.Codigo}{(NaoContribuinte.To<IPercentualIcms>()?.PercentualIcms ?? decimal.Zero)}{(NaoContribuinte.To<IPercentualReducaoBaseCalculo>()?.PercentualReducaoBaseCalculo ?? decimal.Zero)}" +
            $"{(NaoContribuinte.To<IPercentualReducaoBaseCalculoSubstituicaoTributaria>()?.PercentualReducaoBaseCalculoSt ?? decimal.Zero)}{(NaoContribuinte.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.PercentualSubstituicaoTributaria ?? decimal.Zero)}" +
            $"{(NaoContribuinte.To<IPercentualSubstituicaoTributaria>()?.PercentualMva ?? decimal.Zero)}{(NaoContribuinte.To<IPercentualFundoCombatePobreza>()?.PercentualFundoCombatePobreza ?? decimal.Zero)}{(NaoContribuinte.To<IPercentualComDiferimento>()?.PercentualDiferimento ?? decimal.Zero)}" +
            $"{NaoContribuinte.OperacaoFiscal.Cfop.Codigo}{(NaoContribuinte.To<IPercentualDesonerado>()?.PercentualIcms ?? decimal.Zero)}";

        public virtual void SetarPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(decimal percentualBaseCalculo)
        {
            Contribuinte?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
            Industria?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
            IndustriaSimplesNacional?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
            Publico?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
            ContribuinteSimplesNacional?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
            NaoContribuinte?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
            ProdutorRuralPessoaFisica?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
            ProdutorRuralPessoaJuridica?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
        }
    }
}
