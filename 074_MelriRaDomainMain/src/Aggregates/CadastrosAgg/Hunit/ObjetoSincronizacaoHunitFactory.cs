/*
 * Builds AtualizacaoDisponibilidadeHunit objects through a fluent builder. Each Setar method
 * stores one value in a private field and returns the same instance, so calls can be chained in
 * any order before Criar. Criar reads all stored values at once. A field that was never set
 * reaches the constructor as its default: ObjectId's default, DateTime.MinValue, or null for the
 * string.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class ObjetoSincronizacaoHunitFactory : ObjetoHunitFactory<ObjetoSincronizacaoHunitFactory>
    {
        private ObjectId _hospedagemId;
        private ObjectId _empresaId;
        private DateTime _dataInicial;
        private DateTime _dataFinal;
        private string _agrupamentoReferencia;

        public virtual ObjetoSincronizacaoHunitFactory SetarHospedagemId(ObjectId hospedagemId)
        {
            _hospedagemId = hospedagemId;
            return this;
        }

        public virtual ObjetoSincronizacaoHunitFactory SetarEmpresaReferencia(ObjectId empresaId)
        {
            _empresaId = empresaId;
            return this;
        }

        public virtual ObjetoSincronizacaoHunitFactory SetarDataInicial(DateTime dataInicial)
        {
            _dataInicial = dataInicial;
            return this;
        }

        public virtual ObjetoSincronizacaoHunitFactory SetarDataFinal(DateTime dataFinal)
        {
            _dataFinal = dataFinal;
            return this;
        }

        public virtual ObjetoSincronizacaoHunitFactory SetarAgrupamentoReferencia(string agrupamentoReferencia)
        {
            _agrupamentoReferencia = agrupamentoReferencia;
            return this;
        }

        public virtual AtualizacaoDisponibilidadeHunit Criar()
        {
            // Sincronizado and Versao are not set in this class and come from the base factory;
            // the last argument is a new parameterless ObjectId, not a value from the setters, and
            // calling Criar twice gives two objects built from the same stored values.
            return new AtualizacaoDisponibilidadeHunit(Sincronizado, _hospedagemId, _empresaId, _dataInicial, _dataFinal,
                _agrupamentoReferencia, Versao, new ObjectId());
        }
    }
}
