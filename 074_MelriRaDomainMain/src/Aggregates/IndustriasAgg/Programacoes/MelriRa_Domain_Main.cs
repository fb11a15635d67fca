/*
 * Builds ProgramacaoIndustria instances through a chained builder and composes query
 * specifications over them. Each Setar method stores one value in a private field and returns the
 * same factory, so calls can be chained in any order. Criar passes all stored values, plus the Id
 * from the base factory, to the ProgramacaoIndustria constructor. Fields never set keep their
 * defaults: null, DateTime.MinValue or false. Each specification extension wraps the incoming
 * specification in an AndSpecification with one more predicate, so filters accumulate in the order
 * they are called.
 */
using System;
using MelriRa.Infrastructure.Data.Core.Specification;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes
{
    /// <summary>
    /// State lives in fields that Criar never resets, so a value set for one Criar call carries
    /// over into later Criar calls on the same factory instance.
    /// </summary>
    public class ProgramacaoIndustriaFactory : EntityBaseFactory<ProgramacaoIndustriaFactory>
    {
        private DateTime _dataHoraInicial;
        private string _descricao;
        private string _empresaReferencia;
        private string _nomeUsuario;
        private DateTime _dataHoraFinal;
        private DateTime _intervaloOrdens;
        /// <summary>
        /// Keeps the caller's enumerable reference itself, not a copy, until Criar hands it to the
        /// constructor.
        /// </summary>
        private IEnumerable<ItemProgramacaoIndustria> _itens;
        private bool _sequencial;
        private IEnumerable<Interrupcao> _interrupcoes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarDataHoraInicial(DateTime dataHoraInicial)
        {
            _dataHoraInicial = dataHoraInicial;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarDataHoraFinal(DateTime dataHoraFinal)
        {
            _dataHoraFinal = dataHoraFinal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarIntervaloOrdens(DateTime intervaloOrdens)
        {
            _intervaloOrdens = intervaloOrdens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarItens(IEnumerable<ItemProgramacaoIndustria> itens)
        {
            _itens = itens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarSequencial(bool sequencial)
        {
            _sequencial = sequencial;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustriaFactory SetarInterrupcoes(IEnumerable<Interrupcao> interrupcoes)
        {
            _interrupcoes = interrupcoes;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProgramacaoIndustria Criar() 
        {
            // The company reference is stored as raw text and only parsed into an ObjectId here.
            // Whatever TryParseReferencia does with bad text therefore shows up at creation, not
            // when SetarEmpresaReferencia is called.
            return new ProgramacaoIndustria(_descricao, _dataHoraInicial, _dataHoraFinal, _intervaloOrdens, _itens, _interrupcoes, _sequencial, _nomeUsuario, HelperObjectId.TryParseReferencia(_empresaReferencia), Id);
        }
    }
}

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes {
/// <summary>
/// Predicates run against ProgramacaoIndustria entities. The extension overloads AND a new
/// predicate onto an existing specification, while the non-extension overloads start a new one.
/// </summary>
public static class ProgramacaoIndustriaSpecification
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISpecification<ProgramacaoIndustria> PorSituacao(this ISpecification<ProgramacaoIndustria> specification, int situacao)
    {
        return new AndSpecification<ProgramacaoIndustria>(specification, PorSituacao(situacao));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISpecification<ProgramacaoIndustria> PorSituacaoDiferente(this ISpecification<ProgramacaoIndustria> specification, int situacao)
    {
        // Unlike PorSituacao, 99 gets no special case here. Passing 99 excludes entities whose
        // situation code is 99 rather than disabling the filter.
        return new AndSpecification<ProgramacaoIndustria>(specification, new DirectSpecification<ProgramacaoIndustria>(x => !x.Situacao.Codigo.Equals(situacao)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISpecification<ProgramacaoIndustria> PorSituacao(int situacao)
    {
        // A situacao of 99 means no filter at all. TrueSpecification matches every entity, so the
        // extension PorSituacao(spec, 99) yields spec AND true, which behaves like spec alone.
        if (situacao.Equals(99)) return new TrueSpecification<ProgramacaoIndustria>();
        return new DirectSpecification<ProgramacaoIndustria>(x => x.Situacao.Codigo.Equals(situacao));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISpecification<ProgramacaoIndustria> PorOrdemProducao(this ISpecification<ProgramacaoIndustria> specification, ObjectId ordemProducaoReferencia)
    {
        return new AndSpecification<ProgramacaoIndustria>(specification, PorOrdemProducao(ordemProducaoReferencia));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISpecification<ProgramacaoIndustria> PorOrdemProducao(ObjectId ordemProducaoReferencia)
    {
        // Matches when at least one item references the given production order. A programacao with
        // an empty Itens collection never matches.
        return new DirectSpecification<ProgramacaoIndustria>(x => x.Itens.Any(i => i.OrdemProducaoReferencia.Equals(ordemProducaoReferencia)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISpecification<ProgramacaoIndustria> PorDataInicial(this ISpecification<ProgramacaoIndustria> specification, DateTime dataInicial, DateTime dataFinal)
    {
        // Uses .Date, so the time of day in dataInicial is ignored. The lower bound is exclusive
        // at midnight: with dataInicial 10:30 on some day, a start at exactly 00:00 of that day is
        // rejected, while 00:01 passes. The upper bound is inclusive at whatever
        // HelperDate.ToFinalDia returns for dataFinal.
        return new AndSpecification<ProgramacaoIndustria>(specification, new DirectSpecification<ProgramacaoIndustria>(x => x.DataHoraInicial > dataInicial.Date && x.DataHoraInicial <= HelperDate.ToFinalDia(dataFinal)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISpecification<ProgramacaoIndustria> PorDataFinal(this ISpecification<ProgramacaoIndustria> specification, DateTime dataInicial, DateTime dataFinal)
    {
        // Same bounds as PorDataInicial, applied to DataHoraFinal instead of DataHoraInicial.
        return new AndSpecification<ProgramacaoIndustria>(specification, new DirectSpecification<ProgramacaoIndustria>(x => x.DataHoraFinal > dataInicial.Date && x.DataHoraFinal <= HelperDate.ToFinalDia(dataFinal)));
    }
}
}
