/*
 * Holds a pair of non-empty texts, built in two stages: Criar returns an empty instance, the Com*
 * methods set fields on that same instance and return it for chaining, and Build copies those
 * fields into a new instance through the private constructor. That constructor is the only place
 * in this class that checks both texts, so the chained instance stays unvalidated until Build
 * runs.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ObservacoesDadosAdicionais
{
    [CollectionName("ObservacoesDadosAdicionais")]
    public class ObservacaoDadoAdicional : Entity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ObservacaoDadoAdicional()
        {
        }

        /// <summary>
        /// Sets id, active flag and version first, then requires Descricao and Conteudo to have a
        /// length from 1 to int.MaxValue; a failing check goes through AssertionConcern before
        /// either property is assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ObservacaoDadoAdicional(string descricao, string conteudo, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
        {
            SetarIdAtivoVersao(id, ativo, versao);

            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));

            AssertionConcern.AssertArgumentLength(conteudo, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Conteudo", GetType().Name));

            Descricao = descricao;

            Conteudo = conteudo;
        }

        public virtual string Descricao { get; protected set; }

        public virtual string Conteudo { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservacaoDadoAdicional Criar()
        {
            return new ObservacaoDadoAdicional();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObservacaoDadoAdicional ComId(string id)
        {
            // Id is assigned from the out value whether or not the string parsed.
            ObjectId.TryParse(id, out var _id);
            Id = _id;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObservacaoDadoAdicional ComVersao(TimeSpan versao)
        {
            Versao = versao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObservacaoDadoAdicional ComAtivo(bool ativo)
        {
            Ativo = ativo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObservacaoDadoAdicional ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObservacaoDadoAdicional ComConteudo(string conteudo)
        {
            Conteudo = conteudo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObservacaoDadoAdicional Build()
        {
            // Returns a new instance rather than this, so the builder instance itself is left
            // unchanged and the length checks run only here.
            return new ObservacaoDadoAdicional(Descricao, Conteudo, Ativo, Versao, Id);
        }
    }
}
