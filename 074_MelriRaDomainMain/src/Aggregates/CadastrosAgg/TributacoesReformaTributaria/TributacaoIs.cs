/*
 * Validates and holds a per-state tax setup stored in the "TributacoesIs" collection. The
 * constructor checks the UFTributacaoReformaTributaria entries and sets Uf, the emitter state,
 * from the non-contributor percentages. ObterPercentual resolves a percentage by state code and
 * classification, falling back to ObterPercentualNaoContribuinte, which reads the entry for Uf.
 * The two Preencher methods forward their argument to every entry.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using static MelriRa.Domain.Main.Resources.Messages;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria
{
    [CollectionName("TributacoesIs")]
    public class TributacaoIs : MelriRa.Domain.Core.Entity, IHash, IDescricao
    {
        /// <summary>
        /// Rejects an empty descricao, a null list, two entries for the same Uf, and a list with no
        /// non-contributor percentage, then derives the emitter state from the entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TributacaoIs(string descricao, IEnumerable<UFTributacaoReformaTributaria> ufsTributacao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(ativo, versao, id)
        {
            var ufsTributacaoLista = ufsTributacao.ToListEmptyWhenNull();

            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(exception_Invalido, nameof(Descricao), GetType().Name));
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentNotNull(ufsTributacao, string.Format(exception_NaoPodeSerNulo, "UfsTributacao", GetType().Name));
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentFalse(ufsTributacaoLista.GroupBy(x => x.Uf).Any(x => x.Count() > 1), string.Format(exception_Invalido, "UfsTributacao", GetType().Name));
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentTrue(ufsTributacaoLista.Any(x => HelperObject.IsNotNull(x.NaoContribuinte)), "Percentual para Não Contribuinte não informado");

            // The emitter state is the first entry whose non-contributor percentage is not
            // IPercentualInterestadual, so list order decides when several qualify.
            var uf = ufsTributacaoLista.FirstOrDefault(x => HelperObject.IsNotNull(x.NaoContribuinte) && !HelperObject.Is<IPercentualInterestadual>(x.NaoContribuinte))?.Uf;

            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentNotNull(uf, string.Format(exception_NaoPodeSerNulo, "Uf", GetType().Name));
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentTrue(ufsTributacaoLista.Any(x => x.Uf.CodigoIbge == uf.CodigoIbge), "Deve existir uma UFTributação para o estado do emitente.");
            // Example: emitter code 35 with entries 35 and 33 passes only if entry 33's
            // NaoContribuinte implements IPercentualFundoCombatePobreza, or any entry has code
            // 9999999.
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentTrue(ufsTributacaoLista.Where(x => x.Uf.CodigoIbge != uf.CodigoIbge).All(x => HelperObject.Is<IPercentualFundoCombatePobreza>(x.NaoContribuinte)) || ufsTributacaoLista.Any(x => x.Uf.CodigoIbge == 9999999), "Deve existir UFTributação interestadual para Não Contribuinte para os estados diferentes do emitente.");

            Descricao = descricao;
            UfsTributacao = ufsTributacaoLista;
            Uf = uf;

            // Split() with no arguments splits on whitespace, so each word of the description
            // becomes a search term.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        /// <summary>
        /// Leaves every property unset, and the lookups below read UfsTributacao and Uf, so these
        /// must be filled before any of them is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TributacaoIs()
        {
        }

        /// <summary>
        /// Setters are protected, so outside code sets these only through the constructor or a
        /// subclass.
        /// </summary>
        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual IEnumerable<UFTributacaoReformaTributaria> UfsTributacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual UF Uf { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string Hash { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// The state code is uf's CodigoIbge, or 9999999 when isEstrangeiro is true. If no
        /// percentage is found, calculadoPeloSistema true throws, naming the UF only when no entry
        /// matched the code, while false returns the emitter state's non-contributor percentage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PercentualReformaTributaria ObterPercentual(UF uf, bool isEstrangeiro, Classificacao classificacao, bool calculadoPeloSistema)
        {
            var codigoIbge = !isEstrangeiro ? uf?.CodigoIbge : 9999999;
            var ufTributacao = UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == codigoIbge);

            var percentualReforma = ufTributacao?.ObterPercentual(classificacao);

            if (percentualReforma is null && ufTributacao is null && calculadoPeloSistema)
                throw new Exception($"Tributação estadual para '{classificacao.Descricao}' na UF {uf?.Sigla} não cadastrada.");
            else if (percentualReforma is null && calculadoPeloSistema)
                throw new Exception($"Tributação estadual para '{classificacao.Descricao}' não cadastrada.");
            else if (percentualReforma is null)
                percentualReforma = ObterPercentualNaoContribuinte();

            return percentualReforma;
        }

        /// <summary>
        /// Asks the entry matching Uf's code for the percentage of a new NaoContribuinte
        /// classification.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PercentualReformaTributaria ObterPercentualNaoContribuinte()
        {
            return UfsTributacao.FirstOrDefault(a => a.Uf.CodigoIbge == Uf.CodigoIbge).ObterPercentual(new NaoContribuinte());
        }

        /// <summary>
        /// Passes the same operacoesFiscais to each entry in list order, with no filtering by
        /// state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherOperacaoFiscal(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            foreach (var ufTributacao in UfsTributacao)
            {
                ufTributacao.PreencherOperacaoFiscal(operacoesFiscais);
            }
        }

        /// <summary>
        /// Sets the same percentualBaseCalculo on every entry, whatever its state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(decimal percentualBaseCalculo)
        {
            foreach (var ufTributacao in UfsTributacao)
            {
                ufTributacao.SetarPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(percentualBaseCalculo);
            }

        }
    }
}
