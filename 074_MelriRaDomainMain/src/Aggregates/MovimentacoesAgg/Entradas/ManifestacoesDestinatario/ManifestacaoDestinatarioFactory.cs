/*
 * Builds a ManifestacaoDestinatario through a fluent builder: each Setar or Adicionar call stores
 * one value in a private field and returns the same factory, so calls can be chained in any order
 * before Criar. Criar reads every field once and passes them, together with Ativo, Versao and Id
 * inherited from FactoryEntityBase, to the entity constructor. Fields never set reach the
 * constructor as their type defaults: null strings and history, DateTime.MinValue for both dates,
 * 0 for the total and operation type. No value is checked here.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario
{
    public class ManifestacaoDestinatarioFactory : FactoryEntityBase<ManifestacaoDestinatarioFactory>
    {
        private string _chaveAcesso;
        public virtual ManifestacaoDestinatarioFactory SetarChaveAcesso(string chaveAcesso)
        {
            _chaveAcesso = chaveAcesso;
            return this;
        }

        private string _cnpj;
        public virtual ManifestacaoDestinatarioFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        private string _cpf;
        public virtual ManifestacaoDestinatarioFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        private string _razaoSocial;
        public virtual ManifestacaoDestinatarioFactory SetarRazaoSocial(string razaoSocial)
        {
            _razaoSocial = razaoSocial;
            return this;
        }

        private string _ie;
        public virtual ManifestacaoDestinatarioFactory SetarIe(string ie)
        {
            _ie = ie;
            return this;
        }

        private DateTime _dataHoraEmissao;
        public virtual ManifestacaoDestinatarioFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            _dataHoraEmissao = dataHoraEmissao;
            return this;
        }

        private decimal _valorTotal;
        public virtual ManifestacaoDestinatarioFactory SetarValorTotal(decimal valorTotal)
        {
            _valorTotal = valorTotal;
            return this;
        }

        private DateTime _dataHoraAutorizacao;
        public virtual ManifestacaoDestinatarioFactory SetarDataHoraAutorizacao(DateTime dataHoraAutorizacao)
        {
            _dataHoraAutorizacao = dataHoraAutorizacao;
            return this;
        }

        /// <summary>
        /// Holds the company reference already parsed from text, so Criar passes an ObjectId rather
        /// than the raw string.
        /// </summary>
        private ObjectId _empresaRef;
        public virtual ManifestacaoDestinatarioFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The TryParse result is ignored, so an unparseable string does not throw. The out
            // parameter always overwrites _empresaRef, which drops any reference set by an earlier
            // call.
            ObjectId.TryParse(empresaReferencia, out _empresaRef);
            return this;
        }

        private IEnumerable<HistoricoManifestacaoDestinatario> _historicosManifestacaoDestinatario;
        public virtual ManifestacaoDestinatarioFactory AdicionarHistoricosManifestacaoDestinatario(IEnumerable<HistoricoManifestacaoDestinatario> historicos)
        {
            // Replaces any sequence given earlier instead of appending to it. A second call keeps
            // only the last sequence passed.
            _historicosManifestacaoDestinatario = historicos;
            return this;
        }

        private int _tipoOperacao;
        public virtual ManifestacaoDestinatarioFactory SetarTipoOperacao(int tipoOperacao)
        {
            _tipoOperacao = tipoOperacao;
            return this;
        }

        /// <summary>
        /// Can be called more than once. Each call builds a new entity from the fields as they
        /// stand, and every call receives the same history sequence reference.
        /// </summary>
        public virtual ManifestacaoDestinatario Criar()
        {
            return new ManifestacaoDestinatario(_chaveAcesso, _cnpj, _cpf, _razaoSocial, _ie, _dataHoraEmissao, _valorTotal, _dataHoraAutorizacao, _empresaRef, _historicosManifestacaoDestinatario, _tipoOperacao, Ativo, Versao, Id);
        }
    }
}
