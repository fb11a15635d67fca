/*
 * Records one action on a component within a composition: the action type, two ObjectId
 * references, a decimal quantity, a user name and a timestamp, mapped to LogsComponentesAlterados
 * by CollectionName. Objects come either from the public constructor or through a builder path. On
 * that path, Criar returns a blank instance, the Com methods fill it in place, and Build copies
 * the values into a new instance. Only the public constructor sets DataHora, so the builder path
 * yields a timestamp only through Build.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    [CollectionName("LogsComponentesAlterados")]
    public class LogComponenteAlterado : EntityBase
    {
        /// <summary>
        /// Leaves every property at its default, including DataHora at DateTime.MinValue, until the
        /// Com methods fill it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LogComponenteAlterado() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogComponenteAlterado(TipoAcaoLogComponenteAlterado tipoAcaoLogComponenteAlterado,
            ObjectId composicaoReferencia, ObjectId componenteReferencia,
            decimal quantidade, string nomeUsuario)
        {
            TipoAcaoLogComponenteAlterado = tipoAcaoLogComponenteAlterado;
            ComposicaoReferencia = composicaoReferencia;
            ComponenteReferencia = componenteReferencia;
            Quantidade = quantidade;
            NomeUsuario = nomeUsuario;
            // DateTime.Now is local time, taken when this constructor runs. On the builder path it
            // therefore marks the Build call, not Criar.
            DataHora = DateTime.Now;
        }

        #region Propriedades

        public virtual TipoAcaoLogComponenteAlterado TipoAcaoLogComponenteAlterado { get; protected set; }
        public virtual ObjectId ComposicaoReferencia { get; protected set; }
        public virtual ObjectId ComponenteReferencia { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }

        #endregion

        #region Métodos fluentes

        /// <summary>
        /// Each Com method changes this same instance and returns it, so calls chain in any order.
        /// Setting a field twice keeps the last value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LogComponenteAlterado ComTipoAcaoLogComponenteAlterado(TipoAcaoLogComponenteAlterado tipoAcaoLogComponenteAlterado)
        {
            TipoAcaoLogComponenteAlterado = tipoAcaoLogComponenteAlterado;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LogComponenteAlterado ComComposicaoReferencia(ObjectId composicaoReferencia)
        {
            ComposicaoReferencia = composicaoReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LogComponenteAlterado ComComponenteReferencia(ObjectId componenteReferencia)
        {
            ComponenteReferencia = componenteReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LogComponenteAlterado ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LogComponenteAlterado ComNomeUsuario(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;
            return this;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LogComponenteAlterado Criar()
        {
            return new LogComponenteAlterado();
        }

        /// <summary>
        /// Returns a new object rather than this. The builder instance keeps its unset DataHora,
        /// and only the five listed values carry over to the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LogComponenteAlterado Build()
        {
            return new LogComponenteAlterado(TipoAcaoLogComponenteAlterado,
                ComposicaoReferencia, ComponenteReferencia,
                Quantidade, NomeUsuario);
        }
    }
}
