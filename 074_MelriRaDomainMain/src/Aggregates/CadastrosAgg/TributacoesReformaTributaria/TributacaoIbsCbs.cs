/*
 * Defines a tax configuration that is stored in the "TributacoesIbsCbs" collection and holds a
 * description, a list of per-state entries and an emitter state. The state is derived from those
 * entries when the object is built. The full constructor validates the entries, picks the emitter
 * state from them and indexes the description words for searching. Rate lookups first try the
 * entry whose state matches the request. If that entry is missing or yields nothing, they fall
 * back to the non-contributor rate of the emitter state's entry, and then to the first entry. The
 * two fill methods pass a value on to every state entry.
 */
using MelriRa.Domain.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria
{
    [CollectionName("TributacoesIbsCbs")]
    public class TributacaoIbsCbs : Entity, IHash, IDescricao
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TributacaoIbsCbs(string descricao, IEnumerable<UFTributacaoReformaTributaria> ufsTributacao,
        bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
        {
            // The list is normalised to empty when the argument is null, so the LINQ checks below
            // can run without a null guard.
            var ufsTributacaoList = ufsTributacao.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
                string.Format(Messages.exception_Invalido, nameof(Descricao), this.GetType().Name));

            AssertionConcern.AssertArgumentNotNull(ufsTributacao,
                string.Format(Messages.exception_NaoPodeSerNulo, nameof(this.UfsTributacao), GetType().Name));

            // Duplicate states are rejected, so the FirstOrDefault lookups further down can find
            // at most one matching entry per state.
            AssertionConcern.AssertArgumentFalse(ufsTributacaoList.GroupBy(x => x.Uf).Any(x => x.Count() > 1),
                string.Format(Messages.exception_Invalido, nameof(this.UfsTributacao), GetType().Name));

            AssertionConcern.AssertArgumentTrue(ufsTributacaoList.Any(x => x.NaoContribuinte.IsNotNull()), "Percentual para Não Contribuinte não informado");

            // The emitter state is the first entry whose non-contributor rate exists and is not an
            // IPercentualInterestadual. If every entry has only interstate rates, uf is null and
            // the next assertion fails.
            var uf = ufsTributacaoList.FirstOrDefault(x => x.NaoContribuinte.IsNotNull() && !x.NaoContribuinte.Is<IPercentualInterestadual>())?.Uf;
            AssertionConcern.AssertArgumentNotNull(uf,
                string.Format(Messages.exception_NaoPodeSerNulo, nameof(this.Uf), GetType().Name));

            AssertionConcern.AssertArgumentTrue(ufsTributacaoList.Any(x => x.Uf.CodigoIbge == uf.CodigoIbge), "Deve existir uma UFTributação para o estado do emitente.");

            Descricao = descricao;
            UfsTributacao = ufsTributacaoList;
            Uf = uf;

            // Split() with no arguments breaks the description on whitespace, so "Regra Geral" is
            // added as the two search terms "Regra" and "Geral".
            this.AdicionarInformacaoPesquisa(Descricao.Split());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TributacaoIbsCbs()
        {
        }

        public virtual string Descricao { get; protected set; }
        public virtual IEnumerable<UFTributacaoReformaTributaria> UfsTributacao { get; protected set; }
        public virtual UF Uf { get; protected set; }
        public virtual string Hash { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PercentualReformaTributaria ObterPercentual(UF uf, bool isEstrangeiro, Classificacao classificacao, bool calculadoPeloSistema)
        {
            // Foreign recipients ignore the uf argument and are matched by the fixed code 9999999
            // instead.
            var codigoIbge = isEstrangeiro ? 9999999 : uf?.CodigoIbge;

            var ufTributacaoPercentual = UfsTributacao?.FirstOrDefault(x =>
                x.Uf?.CodigoIbge == codigoIbge)?.ObterPercentual(classificacao);

            // A null result covers three cases: no entry for the code, a null UfsTributacao, or an
            // entry that has no rate for this classification. Each of them falls back to the
            // non-contributor rate.
            if (ufTributacaoPercentual != null)
                return ufTributacaoPercentual;

            return ObterPercentualNaoContribuinte();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PercentualReformaTributaria ObterPercentualNaoContribuinte()
        {
            // Any exception during the lookup by emitter state is swallowed, and the first entry's
            // rate is used instead. The result is null when UfsTributacao is null or empty.
            try
            {
                var ufTributacaoPercentual = UfsTributacao
                    ?.FirstOrDefault(x =>
                        x.Uf?.CodigoIbge == Uf?.CodigoIbge)?.ObterPercentual(new NaoContribuinte());

                if (ufTributacaoPercentual != null)
                    return ufTributacaoPercentual;

                return UfsTributacao
                    ?.FirstOrDefault()
                    ?.ObterPercentual(new NaoContribuinte());
            }
            catch (Exception)
            {
                return UfsTributacao
                    ?.FirstOrDefault()
                    ?.ObterPercentual(new NaoContribuinte());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherOperacaoFiscal(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            // Requires UfsTributacao to be set. After the parameterless constructor it is null,
            // and the foreach throws.
            foreach (var ufTributacao in UfsTributacao)
            {
                ufTributacao.PreencherOperacaoFiscal(operacoesFiscais);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(decimal percentualBaseCalculo)
        {
            // Each state entry receives the same percentage, and nothing here checks its range.
            foreach (var ufTributacao in UfsTributacao)
            {
                ufTributacao.SetarPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(percentualBaseCalculo);
            }
        }
    }
}
