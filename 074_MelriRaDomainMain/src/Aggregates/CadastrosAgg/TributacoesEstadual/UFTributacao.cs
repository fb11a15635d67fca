/*
 * Stores one tax percentage per customer classification for a single state (UF), and picks the
 * right one when asked. NaoContribuinte is the one required slot and is the fallback for
 * classifications the lookup does not list. The other slots are optional and can be filled only
 * while empty, or all overwritten at once with a single percentage. Bulk methods pass fiscal
 * operations, the benefit-code flag and the substitution base percentage to every slot that is
 * set. Chave builds a comparison string from the UF and the NaoContribuinte percentage alone.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    public class UFTributacao
    {
        #region Construtores
        /// <summary>
        /// Only uf and naoContribuinte are required; every other classification defaults to null,
        /// meaning it has no rate of its own.
        /// </summary>
        public UFTributacao(UF uf, Percentual naoContribuinte, Percentual contribuinte = null, 
            Percentual industria = null,
            Percentual industriaSimplesNacional = null,
            Percentual publico = null,
            Percentual contribuinteSimplesNacional = null,
            Percentual produtorRuralPessoaFisica = null,
            Percentual produtorRuralPessoaJuridica = null)
        {
            // The error text is built from the property name and the runtime class name, so
            // subclasses report their own type.
            AssertionConcern.AssertArgumentNotNull(uf, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Uf), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(naoContribuinte, string.Format(Messages.exception_NaoPodeSerNulo, nameof(NaoContribuinte), GetType().Name));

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
        /// Leaves every property null, including Uf and NaoContribuinte, so Chave throws until they
        /// are assigned.
        /// </summary>
        public UFTributacao() { }
        #endregion

        #region Propriedades
        /// <summary>
        /// Setters are protected, so after construction the slots change only through the methods
        /// below or through subclasses.
        /// </summary>
        public virtual UF Uf { get; protected set; }
        public virtual Percentual NaoContribuinte { get; protected set; }
        public virtual Percentual Contribuinte { get; protected set; }
        public virtual Percentual Industria { get; protected set; }
        public virtual Percentual IndustriaSimplesNacional { get; protected set; }
        public virtual Percentual Publico { get; protected set; }
        public virtual Percentual ProdutorRuralPessoaFisica { get; protected set; }
        public virtual Percentual ProdutorRuralPessoaJuridica { get; protected set; }
        public virtual Percentual ContribuinteSimplesNacional { get; protected set; }

        #endregion

        #region Métodos
        /// <summary>
        /// The checks run in order and the first match wins. A listed classification returns its
        /// own slot even when that slot is null; for example, Industria with no industria rate
        /// yields null, not NaoContribuinte. Any classification not listed here, NaoContribuinte
        /// included, falls through to the NaoContribuinte slot.
        /// </summary>
        public virtual Percentual ObterPercentual(Classificacao classificacao)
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
        /// The checks are not chained with else, so every slot whose classification matches is
        /// considered. A slot that already holds a value is never replaced: calling twice for
        /// Publico keeps the first percentage. A null percentual leaves the slot null, and an
        /// unlisted classification changes nothing.
        /// </summary>
        public virtual void SetarTributacaoSomenteQuandoVazia(Classificacao classificacao, Percentual percentual)
        {

            // Unlike ObterPercentual, NaoContribuinte is tested explicitly here, because this
            // method has no fallback slot.
            if (classificacao.Is<NaoContribuinte>())
            {
                if (NaoContribuinte == null)
                    NaoContribuinte = percentual;
            }

            if (classificacao.Is<Contribuinte>())
            {
                if (Contribuinte == null)
                    Contribuinte = percentual;
            }

            if (classificacao.Is<Industria>())
            {
                if (Industria == null)
                    Industria = percentual;
            }

            if (classificacao.Is<IndustriaSimplesNacional>())
            {
                if (IndustriaSimplesNacional == null)
                    IndustriaSimplesNacional = percentual;
            }

            if (classificacao.Is<Publico>())
            {
                if (Publico == null)
                    Publico = percentual;
            }

            if (classificacao.Is<ContribuinteSimplesNacional>())
            {
                if (ContribuinteSimplesNacional == null)
                    ContribuinteSimplesNacional = percentual;
            }

            if (classificacao.Is<ProdutorRuralPessoaFisica>())
            {
                if (ProdutorRuralPessoaFisica == null)
                    ProdutorRuralPessoaFisica = percentual;
            }

            if (classificacao.Is<ProdutorRuralPessoaJuridica>())
            {
                if (ProdutorRuralPessoaJuridica == null)
                    ProdutorRuralPessoaJuridica = percentual;
            }
        }

        /// <summary>
        /// Overwrites all eight slots unconditionally with the same instance, so they share one
        /// object afterwards. A later bulk call then reaches that object once per slot.
        /// </summary>
        public virtual void SetarTributacaoNaoContribuinteParaDemaisTiposDePessoa(Percentual percentual)
        {
            NaoContribuinte = percentual;
            Contribuinte = percentual;
            ContribuinteSimplesNacional = percentual;
            Industria = percentual;
            IndustriaSimplesNacional = percentual;
            Publico = percentual;
            ProdutorRuralPessoaFisica = percentual;
            ProdutorRuralPessoaJuridica = percentual;
        }

        /// <summary>
        /// The same collection is handed to each slot in turn; null slots are skipped by the
        /// null-conditional call.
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
        #endregion

        #region Propriedades Somente Leitura
        /// <summary>
        /// Only Uf and the NaoContribuinte slot feed the key, so two instances that differ only in
        /// other slots produce the same Chave. Uf, NaoContribuinte, its SituacaoTributaria and
        /// OperacaoFiscal.Cfop must be non-null, or the property throws.
        /// </summary>
        public virtual string Chave
        {
            get
            {
                // Parts are appended with no separator and formatted with the current culture.
                // Example: sigla SP, situation code 00, ICMS 18, Cfop 5102 and every other value 0
                // gives "SP001800000051020".
                var chave = string.Format("{0}", Uf.Sigla);

                chave += string.Format("{0}", NaoContribuinte.SituacaoTributaria.Codigo);
                // Each To<> lookup contributes 0 when the percentage does not expose that
                // interface, so a missing feature and a real zero rate look the same in the key.
                chave += string.Format("{0}", NaoContribuinte?.To<IPercentualIcms>()?.PercentualIcms ?? 0);
                chave += string.Format("{0}", NaoContribuinte?.To<IPercentualReducaoBaseCalculo>()?.PercentualReducaoBaseCalculo ?? 0);
                chave += string.Format("{0}", NaoContribuinte?.To<IPercentualReducaoBaseCalculoSubstituicaoTributaria>()?.PercentualReducaoBaseCalculoSt ?? 0);
                chave += string.Format("{0}", NaoContribuinte?.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.PercentualSubstituicaoTributaria ?? 0);
                // The MVA is taken from IPercentualSubstituicaoTributaria. The previous line's
                // substitution value comes from a different interface.
                chave += string.Format("{0}", NaoContribuinte?.To<IPercentualSubstituicaoTributaria>()?.PercentualMva ?? 0);
                chave += string.Format("{0}", NaoContribuinte?.To<IPercentualFundoCombatePobreza>()?.PercentualFundoCombatePobreza ?? 0);
                chave += string.Format("{0}", NaoContribuinte?.To<IPercentualComDiferimento>()?.PercentualDiferimento ?? 0);
                // The CFOP code sits between the deferral value and the desonerated ICMS, so this
                // order is part of the key format.
                chave += string.Format("{0}", NaoContribuinte.OperacaoFiscal.Cfop.Codigo);
                // The desonerated PercentualIcms is appended separately from the ordinary ICMS
                // taken earlier, so the two cannot be confused in the key.
                chave += string.Format("{0}", NaoContribuinte?.To<IPercentualDesonerado>()?.PercentualIcms ?? 0);

                return string.Concat(chave);
            }
        }
        #endregion

        /// <summary>
        /// The flag goes to every slot that is set; null slots are skipped, so a slot filled later
        /// does not receive it.
        /// </summary>
        public virtual void SetarEnviarCodigoBeneficioFiscal(bool enviarCodigoBeneficioFiscal)
        {
            NaoContribuinte?.PreencherEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal);
            Contribuinte?.PreencherEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal);
            Industria?.PreencherEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal);
            IndustriaSimplesNacional?.PreencherEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal);
            Publico?.PreencherEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal);
            ContribuinteSimplesNacional?.PreencherEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal);
            ProdutorRuralPessoaFisica?.PreencherEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal);
            ProdutorRuralPessoaJuridica?.PreencherEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal);
        }

        public virtual void SetarPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(decimal percentualBaseCalculo)
        {
            NaoContribuinte?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x => 
            x.PreencherPercentualBaseCalculo(percentualBaseCalculo));

            Contribuinte?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x =>
            x.PreencherPercentualBaseCalculo(percentualBaseCalculo));

            Industria?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x =>
            x.PreencherPercentualBaseCalculo(percentualBaseCalculo));

            IndustriaSimplesNacional?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x =>
            x.PreencherPercentualBaseCalculo(percentualBaseCalculo));

            Publico?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x =>
            x.PreencherPercentualBaseCalculo(percentualBaseCalculo));

            ContribuinteSimplesNacional?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x =>
            x.PreencherPercentualBaseCalculo(percentualBaseCalculo));

            ProdutorRuralPessoaFisica?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x =>
            x.PreencherPercentualBaseCalculo(percentualBaseCalculo));

            ProdutorRuralPessoaJuridica?.ToDo<PercentualSubstituicaoTributariaSimplesNacional>(x =>
            x.PreencherPercentualBaseCalculo(percentualBaseCalculo));
        }
    }
}
