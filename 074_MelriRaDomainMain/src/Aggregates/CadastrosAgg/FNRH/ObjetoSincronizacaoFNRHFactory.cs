/*
 * Fluent builder that collects the values for a HospedagemFNRH in private fields and builds it in
 * Criar. Each setter stores one value and returns the same factory, so calls can be chained in any
 * order. Sincronizado, PeriodoHospedagemAtualizado and Versao are not declared here and come from
 * the base ObjetoFNRHFactory. Each Criar call builds a new object from the current field values,
 * so one factory can produce several.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.FNRH
{
    public class ObjetoSincronizacaoFNRHFactory : ObjetoFNRHFactory<ObjetoSincronizacaoFNRHFactory>
    {
        /// <summary>
        /// Fields never set keep their defaults: a default ObjectId, null strings and list,
        /// DateTime.MinValue for the dates and zero for the ints.
        /// </summary>
        private ObjectId _hospedagemId;
        private ObjectId _empresaId;
        private string _idFNRH;
        private string _idResponsavel;
        private DateTime _dataInicial;
        private DateTime _dataFinal;
        /// <summary>
        /// Passed only to HospedagemFNRH, since ObjetoFNRH's constructor takes no such argument.
        /// </summary>
        private string _agrupamentoReferencia;
        private List<string> _listaHospedesIds;
        private string _erro;
        private int _status;
        private int _numero;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarHospedagemId(ObjectId hospedagemId)
        {
            _hospedagemId = hospedagemId;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarEmpresaReferencia(ObjectId empresaId)
        {
            _empresaId = empresaId;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarFNRHId(string idFNRH)
        {
            _idFNRH = idFNRH;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarResponsavelId(string idResponsavel)
        {
            _idResponsavel = idResponsavel;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarDataInicial(DateTime dataInicial)
        {
            _dataInicial = dataInicial;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarDataFinal(DateTime dataFinal)
        {
            _dataFinal = dataFinal;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarStatus(int status)
        {
            _status = status;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarNumero(int numero)
        {
            _numero = numero;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarAgrupamentoReferencia(string agrupamentoReferencia)
        {
            _agrupamentoReferencia = agrupamentoReferencia;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarListaHospedesIds(List<string> listaHospedesIds)
        {
            // Keeps the caller's list reference, so every object built from this factory shares
            // that list.
            _listaHospedesIds = listaHospedesIds;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFNRHFactory SetarMensagemErro(string erro)
        {
            _erro = erro;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HospedagemFNRH Criar()
        {
            // The argument order here places the dates before status, number, list and error,
            // unlike ObjetoFNRH's constructor, so reordering parameters must follow
            // HospedagemFNRH's own signature.
            return new HospedagemFNRH(Sincronizado, PeriodoHospedagemAtualizado, _hospedagemId, _empresaId, _idFNRH, _idResponsavel, _dataInicial, _dataFinal, _status, _numero, _listaHospedesIds, _erro, _agrupamentoReferencia, Versao);
        }
    }
}
