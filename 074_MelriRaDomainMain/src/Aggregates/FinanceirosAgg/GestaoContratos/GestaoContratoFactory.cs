/*
 * Collects the values for a contract-management entity through chained setter calls and builds the
 * entity in one step. Each setter writes one private field and returns the same factory, so calls
 * can be made in any order, and a repeated call keeps only the last value. Criar passes every
 * field to the GestaoContrato constructor by position. It adds Ativo, Versao and Id, which the
 * base factory supplies. Any field never set reaches the constructor as its type default: null, 0,
 * false or DateTime.MinValue.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.TiposContrato;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    /// <summary>
    /// The base is parameterized on this class itself; Criar reads Ativo, Versao and Id from it,
    /// which are not held in this class.
    /// </summary>
    public class GestaoContratoFactory : FactoryEntityBase<GestaoContratoFactory>
    {
        #region Membros

        /// <summary>
        /// Holds the ObjectId parsed from the string given to SetarEmpresaReferencia, not the raw
        /// text.
        /// </summary>
        private ObjectId _empresaReferencia;
        private string _nomeUsuario;
        private Pessoa _pessoa;
        private long _numeroContrato;
        private DateTime _dataInicial;
        private DateTime _dataFinal;
        private TipoContrato _tipoContrato;
        private string _observacao;
        /// <summary>
        /// The collection of per-service entries, kept apart from the single _servico and _valor
        /// pair below; both reach the constructor.
        /// </summary>
        private IEnumerable<ServicoContrato> _servicos;
        private CentroCusto _centroCusto;
        private PlanoConta _planoConta;
        private Conta _conta;
        private EspeciePagamento _especiePagamento;
        private bool _contratoMensal;
        private bool _cancelado;
        private StatusContrato _statusContrato;
        private Pessoa _tecnico;
        /// <summary>
        /// Stored exactly as given, with no range check, so 0 or 31 pass through unchanged to
        /// Criar.
        /// </summary>
        private int _diaVencimentoFinanceiro;
        private string _dadosContrato;
        private bool _imprimirPagamentoContrato;
        private bool _faturaFiscal;
        private Objeto _objeto;
        private ProdutoServicoEmpresa _servico;
        private decimal _valor;
        /// <summary>
        /// Plain int code with no validation here; whatever the caller passes is forwarded to the
        /// constructor.
        /// </summary>
        private int _tipoImpressaoContrato;
        private string _caminhoModeloContrato;
        private string _nomeArquivoModeloContrato;
        private DateTime _dataModeloContrato;

        #endregion
        #region Métodos Set

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The string is converted by HelperObjectId.TryParseReferencia at set time, so the
            // factory keeps only the conversion result and never rechecks the text in Criar.
            _empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarPessoa(Pessoa pessoa)
        {
            _pessoa = pessoa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarNumeroContrato(long numeroContrato)
        {
            _numeroContrato = numeroContrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarDataInicialContrato(DateTime dataInicio)
        {
            _dataInicial = dataInicio;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarDataFinalContrato(DateTime dataFinal)
        {
            _dataFinal = dataFinal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarTipoContrato(TipoContrato tipoContrato)
        {
            _tipoContrato = tipoContrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarServicos(IEnumerable<ServicoContrato> servicos)
        {
            // Keeps the caller's enumerable reference as is; the factory neither enumerates nor
            // copies it, so a change to the source before Criar is seen by the constructor.
            _servicos = servicos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarCentroCusto(CentroCusto centroCusto)
        {
            _centroCusto = centroCusto;
            return this;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarPlanoConta(PlanoConta planoConta)
        {
            _planoConta = planoConta;
            return this;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarConta(Conta conta)
        {
            _conta = conta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarEspeciePagamento(EspeciePagamento especiePagamento)
        {
            _especiePagamento = especiePagamento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarContratoMensal(bool contratoMensal)
        {
            _contratoMensal = contratoMensal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarFaturaFiscal(bool faturaFiscal)
        {
            _faturaFiscal = faturaFiscal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarIsCancelado(bool cancelado)
        {
            // Independent of _statusContrato; nothing here keeps the two flags consistent, and
            // both go to the constructor as set.
            _cancelado = cancelado;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarStatusContrato(StatusContrato statusContrato)
        {
            _statusContrato = statusContrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarTecnico(Pessoa tecnico)
        {
            _tecnico = tecnico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarDiaVencimentoFinanceiro(int diaVencimentoFinanceiro)
        {
            // No clamp to the days of a month; a value such as 31 is forwarded unchanged.
            _diaVencimentoFinanceiro = diaVencimentoFinanceiro;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarDadosContrato(string dadosContrato)
        {
            _dadosContrato = dadosContrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarImprimirPagamentoContrato(bool imprimirPagamentoContrato)
        {
            _imprimirPagamentoContrato = imprimirPagamentoContrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarObjetoReferencia(Objeto objeto)
        {
            // Accepts null, which reaches the constructor as null when the contract has no
            // reference object.
            _objeto = objeto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarServico(ProdutoServicoEmpresa servico)
        {
            _servico = servico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarValor(decimal valor)
        {
            // Decimal amount paired with _servico; this setter does not touch the _servicos
            // collection.
            _valor = valor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarTipoImpressaoContrato(int tipoImpressaoContrato)
        {
            _tipoImpressaoContrato = tipoImpressaoContrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarCaminhoModeloContrato(string caminhoModeloContrato)
        {
            _caminhoModeloContrato = caminhoModeloContrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarNomeArquivoModeloContrato(string nomeArquivoModeloContrato)
        {
            _nomeArquivoModeloContrato = nomeArquivoModeloContrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContratoFactory SetarDataModeloContrato(DateTime dataModeloContrato)
        {
            // If never called, Criar passes DateTime.MinValue for this date.
            _dataModeloContrato = dataModeloContrato;
            return this;
        }

        /// <summary>
        /// Can be called more than once; each call builds a new entity from the current field
        /// values, so setting one field between calls changes only that argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GestaoContrato Criar()
        {
            // Arguments go by position and do not follow the field declaration order: _servico and
            // _valor come right after _observacao, and _servicos after _objeto. A new field must
            // be inserted at the slot the constructor expects, or values of the same type, such as
            // the bools or strings, would silently land in the wrong parameter.
            return new GestaoContrato(_empresaReferencia, _nomeUsuario, _pessoa, _numeroContrato, _dataInicial,
                _dataFinal, _tipoContrato, _observacao, _servico, _valor, _centroCusto, _planoConta, _conta,
                _especiePagamento, _contratoMensal, _cancelado, _statusContrato, _tecnico, _diaVencimentoFinanceiro,
                _dadosContrato, _imprimirPagamentoContrato, _objeto, _servicos, _faturaFiscal, _tipoImpressaoContrato,
                _caminhoModeloContrato, _nomeArquivoModeloContrato, _dataModeloContrato, Ativo, Versao, Id);
        }

        #endregion
    }
}
