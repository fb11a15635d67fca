/*
 * Entity stored in the "TributacoesEstadual" collection: a description, a list of UFTributacao
 * entries, the emitter Uf derived from that list, a TributacaoEcf and a hash. The constructor
 * validates the entries, derives Uf, indexes the description words for search and then computes
 * Hash through ChavePaf. ObterPercentual picks the entry matching a UF's CodigoIbge, or the entry
 * with code 9999999 for foreign lookups. When that entry gives no percentage, it falls back to the
 * emitter's non-contributor percentage. The Preencher methods push values into every entry. Hash
 * only changes in the constructor, RecriarChavePaf and ValidarChavePaf.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    [CollectionName("TributacoesEstadual")]
    public class TributacaoEstadual : Core.Entity, IEntityPaf<TributacaoEstadual>, IHash, IDescricao
    {
        #region Propriedades

        public virtual string Descricao { get; protected set; }

        public virtual IEnumerable<UFTributacao> UfsTributacao { get; protected set; }

        public virtual UF Uf { get; protected set; }

        public virtual string Hash { get; protected set; }

        public virtual TributacaoEcf TributacaoEcf { get; protected set; }

        /// <summary>
        /// Builds a new ChavePaf over this instance on every read, so nothing is cached.
        /// </summary>
        public virtual Boolean ChavePafValida => new ChavePaf<TributacaoEstadual, ChavePafTributacaoEstadualLayout>(this).IsValid;

        #endregion Propriedades

        #region Construtores

        public TributacaoEstadual(String descricao, IEnumerable<UFTributacao> ufsTributacao, TributacaoEcf tributacaoEcf,
                                  Boolean ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            UF uf;
            // A null argument becomes an empty list for the queries below, but the null check on
            // the original argument still rejects it.
            List<UFTributacao> ufsTributacaoList = ufsTributacao.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(ufsTributacao, String.Format(Messages.exception_NaoPodeSerNulo, "UfsTributacao", GetType().Name));

            // Rejects the list when two entries group under the same Uf.
            AssertionConcern.AssertArgumentFalse(
                ufsTributacaoList.GroupBy(x => x.Uf).Any(x => x.Count() > 1),
                string.Format(Messages.exception_Invalido, "UfsTributacao", GetType().Name));
            AssertionConcern.AssertArgumentTrue(
                ufsTributacaoList.Any(x => !x.NaoContribuinte.IsNull()), 
                "Percentual para Não Contribuinte não informado");

            // The emitter Uf comes from the first entry, in list order, whose non-contributor
            // percentage is set and is not an IPercentualInterestadual; when no entry qualifies,
            // uf is null and the next assertion throws.
            uf = ufsTributacaoList.FirstOrDefault(x => !x.NaoContribuinte.IsNull() && !x.NaoContribuinte.Is<IPercentualInterestadual>())?.Uf;

            AssertionConcern.AssertArgumentNotNull(
                uf,
                string.Format(Messages.exception_NaoPodeSerNulo, "Uf", GetType().Name));

            AssertionConcern.AssertArgumentTrue(
                ufsTributacaoList.Any(x => x.Uf.CodigoIbge == uf.CodigoIbge),
                "Deve existir uma UFTributação para o estado do emitente.");

            // Every entry for a UF other than the emitter's must hold an
            // IPercentualFundoCombatePobreza for non-contributors, unless an entry with code
            // 9999999 exists. Example: emitter 35 plus an entry 33 holding any other percentage
            // type fails unless a 9999999 entry is present.
            AssertionConcern.AssertArgumentTrue(
                ufsTributacaoList.Where(x => x.Uf.CodigoIbge != uf.CodigoIbge).All(x => x.NaoContribuinte.Is<IPercentualFundoCombatePobreza>())
                || ufsTributacaoList.Any(x => x.Uf.CodigoIbge == 9999999),
                "Deve existir UFTributação interestadual para Não Contribuinte para os estados diferentes do emitente.");

            Descricao = descricao;
            UfsTributacao = ufsTributacaoList;
            Uf = uf;

            TributacaoEcf = tributacaoEcf;

            // Split() with no arguments breaks on whitespace, so each word of the description
            // becomes a search term.
            AdicionarInformacaoPesquisa(Descricao.Split());

            // Runs last so the hash is computed over fully assigned properties.
            AtualizarHash();
        }

        /// <summary>
        /// Leaves every property unset and skips all validation and hashing.
        /// </summary>
        public TributacaoEstadual()
        {
        }

        private void AtualizarHash() => Hash = new ChavePaf<TributacaoEstadual, ChavePafTributacaoEstadualLayout>(this).Hash;

        #endregion Construtores

            /// <summary>
            /// Hash is not recomputed here; RecriarChavePaf does that.
            /// </summary>
            public virtual void SetarTributacaoEcf(TributacaoEcf tributacao)
            {
                TributacaoEcf = tributacao;
            }

        #region Métodos

        public virtual Percentual ObterPercentual(UF uf, Boolean isEstrangeiro, Classificacao classificacao, Boolean calculadoPeloSistema)
        {
            Int32? codigoIbge;
            UFTributacao ufTributacao = null;

            // A null uf, when not foreign, yields a null code that matches no entry.
            codigoIbge = !isEstrangeiro ? uf?.CodigoIbge : 9999999;
            ufTributacao = UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == codigoIbge);

            Object percentual = ufTributacao == null ? null : ufTributacao.ObterPercentual(classificacao);

            // No matching entry and calculadoPeloSistema gives the message naming the UF. An entry
            // with no percentage gives the shorter message. Without calculadoPeloSistema, both
            // cases fall through to the non-contributor fallback.
            if (percentual.IsNull() && ufTributacao.IsNull() && calculadoPeloSistema)
            {
                throw new Exception($"Tributação estadual para '{classificacao.Descricao}' na UF {uf?.Sigla} não cadastrada.");
            }
            else if (percentual.IsNull() && calculadoPeloSistema)
            {
                throw new Exception($"Tributação estadual para '{classificacao.Descricao}' não cadastrada.");
            }

            return (Percentual)percentual ?? ObterPercentualNaoContribuinte();
        }

        public virtual Percentual ObterPercentualNaoContribuinte()
        {
            // The constructor guarantees an entry for the emitter Uf, so this lookup finds one on
            // validated instances.
            return (Percentual)UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == Uf.CodigoIbge).ObterPercentual(new NaoContribuinte());
        }

        /// <summary>
        /// Checks the instance passed in, not this one, and copies that instance's hash onto this
        /// one only when its key is not valid.
        /// </summary>
        public virtual void ValidarChavePaf(TributacaoEstadual tributacaoEstadual)
        {
            ChavePaf<TributacaoEstadual, ChavePafTributacaoEstadualLayout> tributacaoEstadualChavePaf = new ChavePaf<TributacaoEstadual, ChavePafTributacaoEstadualLayout>(tributacaoEstadual);

            if (!tributacaoEstadualChavePaf.IsValid)
            {
                Hash = tributacaoEstadualChavePaf.Hash;
            }
        }

        public virtual void PreencherOperacaoFiscal(IEnumerable<Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal> operacoesFiscais)
        {
            // Each entry handles the list itself; this loop only delegates.
            foreach (UFTributacao ufTributacao in UfsTributacao)
            {
                ufTributacao.PreencherOperacaoFiscal(operacoesFiscais);
            }
        }

        public virtual void PreencherEnviarCodigoBeneficioFiscal(Boolean enviar)
        {
            foreach (UFTributacao ufTributacao in UfsTributacao)
            {
                ufTributacao.SetarEnviarCodigoBeneficioFiscal(enviarCodigoBeneficioFiscal: enviar);
            }
        }

        public virtual void PreencherPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(Decimal percentualBaseCalculo)
        {
            foreach (var ufTributacao in UfsTributacao)
            {
                ufTributacao.SetarPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(percentualBaseCalculo);
            }
        }

        public virtual TributacaoEstadual RecriarChavePaf()
        {
            // Returns this so the call can be chained after changes that left Hash stale.
            AtualizarHash();

            return this;
        }

        #endregion Métodos
    }
}
