/*
 * Builds accounting file entities: chained setters collect the values and Criar turns them into an
 * ArquivoZenrizoContabil. Each setter only overwrites its private field, so calling a setter twice
 * keeps the last value. Criar reads every field at once, together with Versao and Id inherited
 * from the base factory.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoContabil
{
    /// <summary>
    /// Fluent builder for ArquivoZenrizoContabil. Each setter stores one value and returns this,
    /// so calls can be chained in any order.
    /// </summary>
    public class ArquivosSincronizacaoZenrizoContabilFactory : ArquivoZenrizoContabilFactory<ArquivosSincronizacaoZenrizoContabilFactory>
    {
        #region Atributos

        /// <summary>
        /// Until their setter runs, these fields keep their type defaults: default(ObjectId),
        /// DateTime.MinValue, null strings and the enum's zero value. Criar passes those defaults
        /// through unchanged.
        /// </summary>
        private ObjectId _empresaReferencia;
        private DateTime _data;
        private string _nomeArquivo;
        private TipoArquivoPainelContabil _tipo;
        private string _nomeUsuario;

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivosSincronizacaoZenrizoContabilFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivosSincronizacaoZenrizoContabilFactory SetarData(DateTime data)
        {
            _data = data;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivosSincronizacaoZenrizoContabilFactory SetarNomeArquivo(string nomeArquivo)
        {
            _nomeArquivo = nomeArquivo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivosSincronizacaoZenrizoContabilFactory SetarTipo(TipoArquivoPainelContabil tipo)
        {
            _tipo = tipo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivosSincronizacaoZenrizoContabilFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// Creates a new entity on every call from the current field values, so one builder can
        /// produce several entities. The argument order matches the constructor, with tipo before
        /// nomeUsuario.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoZenrizoContabil Criar()
        {
            return new ArquivoZenrizoContabil(_empresaReferencia, _data,
                _nomeArquivo, _tipo, _nomeUsuario, Versao, Id);
        }

        #endregion
    }
}
