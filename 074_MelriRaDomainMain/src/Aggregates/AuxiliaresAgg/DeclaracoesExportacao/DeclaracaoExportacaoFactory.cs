using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Rules;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao
{
    /// <summary>
    /// Factory para criar DeclaracaoExportacao
    /// </summary>
    public class DeclaracaoExportacaoFactory : FactoryEntityBase<DeclaracaoExportacaoFactory>
    {
        /// <summary>
        /// Every field keeps its default until its setter is called; the declaration constructor,
        /// not this factory, decides which defaults are rejected.
        /// </summary>
        private ObjectId _empresaReferencia;
        private TipoDocumentoExportacao _tipoDocumentoExportacao;
        private string _numero;
        private DateTime _data;
        private TipoNaturezaExportacao _tipoNaturezaExportacao;
        private string _numeroRegistro;
        private DateTime _dataRegistro;
        private string _numeroConhecimentoEmbarque;
        private DateTime _dataConhecimentoEmbarque;
        /// <summary>
        /// The dates held here are passed through unchecked, except Data, which the constructor
        /// refuses at DateTime.MinValue.
        /// </summary>
        private DateTime _dataAverbacao;
        private TipoConhecimentoEmbarque _tipoConhecimentoEmbarque;
        private Pais _pais;
        /// <summary>
        /// Starts empty, so a factory with no invoices added fails the constructor's 1 to 100 range
        /// check instead of passing null.
        /// </summary>
        private IEnumerable<NotaFiscalEletronicaSaidaExportacao> _notasFiscaisEletronicasSaidaExportacao = new List<NotaFiscalEletronicaSaidaExportacao>();

        /// <summary>
        /// Adiciona a empresa utilizada no sistema
        /// </summary>
        /// <param name="empresaReferencia">Id da empresa</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The TryParse result is ignored; null or malformed text leaves the default ObjectId,
            // which the declaration constructor then rejects.
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);
            return this;
        }
        /// <summary>
        /// Adiciona o Tipo do Documento da Declaração da Exportação
        /// </summary>
        /// <param name="tipoDocumentoExportacao">Tipo do Documento da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarTipoDocumentoExportacao(TipoDocumentoExportacao tipoDocumentoExportacao)
        {
            // No checks are made in the setters; validation happens only when Criar builds the
            // declaration.
            _tipoDocumentoExportacao = tipoDocumentoExportacao;
            return this;
        }
        /// <summary>
        /// Adiciona o Número da Declaração da Exportação
        /// </summary>
        /// <param name="numero">Número da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }
        /// <summary>
        /// Adiciona a Data da Declaração da Exportação
        /// </summary>
        /// <param name="data">Data da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarData(DateTime data)
        {
            _data = data;
            return this;
        }
        /// <summary>
        /// Adiciona o Tipo da Natureza da Exportação
        /// </summary>
        /// <param name="tipoNaturezaExportacao">Tipo da natureza da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarTipoNaturezaExportacao(TipoNaturezaExportacao tipoNaturezaExportacao)
        {
            _tipoNaturezaExportacao = tipoNaturezaExportacao;
            return this;
        }
        /// <summary>
        /// Adiciona o Número do Registro da Declaração da Exportação
        /// </summary>
        /// <param name="numeroRegistro">Número do Registro da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarNumeroRegistro(string numeroRegistro)
        {
            _numeroRegistro = numeroRegistro;
            return this;
        }
        /// <summary>
        /// Adiciona a data do conhecimento da Declaração da Exportação
        /// </summary>
        /// <param name="dataConhecimentoEmbarque">Data do Conhecimento da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarDataConhecimentoEmbarque(DateTime dataConhecimentoEmbarque)
        {
            _dataConhecimentoEmbarque = dataConhecimentoEmbarque;
            return this;
        }
        /// <summary>
        /// Adiciona o Número do Conhecimento da Declaração da Exportação
        /// </summary>
        /// <param name="numeroConhecimentoEmbarque">Número do Conhecimento da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarNumeroConhecimentoEmbarque(string numeroConhecimentoEmbarque)
        {
            _numeroConhecimentoEmbarque = numeroConhecimentoEmbarque;
            return this;
        }
        /// <summary>
        /// Adiciona a Data do Registro da Declaração da Exportação
        /// </summary>
        /// <param name="dataRegistro">Data do Registro da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarDataRegistro(DateTime dataRegistro)
        {
            _dataRegistro = dataRegistro;
            return this;
        }
        /// <summary>
        /// Adiciona a Data da Averbação da Declaração da Exportação
        /// </summary>
        /// <param name="dataAverbacao">Data da Averbação da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarDataAverbacao(DateTime dataAverbacao)
        {
            _dataAverbacao = dataAverbacao;
            return this;
        }
        /// <summary>
        /// Adiciona o Tipo do Conhecimento da Declaração da Exportação
        /// </summary>
        /// <param name="tipoConhecimentoEmbarque">Tipo do Conhecimento da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarTipoConhecimentoEmbarque(TipoConhecimentoEmbarque tipoConhecimentoEmbarque)
        {
            _tipoConhecimentoEmbarque = tipoConhecimentoEmbarque;
            return this;
        }
        /// <summary>
        /// Adiciona o País da Declaração da Exportação
        /// </summary>
        /// <param name="pais">País da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory SetarPais(Pais pais)
        {
            _pais = pais;
            return this;
        }
        /// <summary>
        /// Adiciona as Notas Fiscais de Saída quando de Exportação da Declaração da Exportação
        /// </summary>
        /// <param name="notasFiscaisEletronicasSaidaExportacao">Notas Fiscais de Saída quando de Exportação da Declaração da Exportação</param>
        /// <returns>Factory de Declaração de Exportação a ser configurada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacaoFactory AdicionarNotasFiscaisEletronicasSaidaExportacao(IEnumerable<NotaFiscalEletronicaSaidaExportacao> notasFiscaisEletronicasSaidaExportacao)
        {
            // This replaces any invoices set earlier instead of appending, and a null passed here
            // is turned into an empty list by the constructor.
            _notasFiscaisEletronicasSaidaExportacao = notasFiscaisEletronicasSaidaExportacao;
            return this;
        }

        /// <summary>
        /// Criar a entidade de DeclaracaoExportacao
        /// </summary>
        /// <returns>Declaração de Exportação criada</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoExportacao Criar()
        {
            // Ativo, Versao and Id come from the base factory, so a configured Id lets this
            // rebuild an existing declaration instead of creating a new one.
            var declaracaoExportacao = new DeclaracaoExportacao(
                _empresaReferencia,
                _tipoDocumentoExportacao,
                _numero,
                _data,
                _tipoNaturezaExportacao,
                _numeroRegistro,
                _dataRegistro,
                _numeroConhecimentoEmbarque,
                _dataConhecimentoEmbarque,
                _dataAverbacao,
                _tipoConhecimentoEmbarque,
                _pais,
                _notasFiscaisEletronicasSaidaExportacao,
                Ativo,
                Versao,
                Id);
            // Any invalid field makes the constructor throw, so no declaration is returned in that
            // case.
            return declaracaoExportacao;
        }
    }
}
