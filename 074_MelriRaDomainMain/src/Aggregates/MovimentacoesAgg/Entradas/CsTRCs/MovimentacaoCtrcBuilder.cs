/*
 * Gathers the values of a MovimentacaoCtrc one at a time and then creates it. Each Setar... or
 * Adicionar... method only stores its argument in a private field and returns the same builder, so
 * calls chain in any order. Nothing is checked or computed here. Criar passes every stored field
 * to the MovimentacaoCtrc constructor, together with Ativo, Versao and Id, which are not declared
 * in this class. The builder keeps its state after Criar, so a later Criar reuses every earlier
 * setting.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using Zenrizo.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs
{
    public class MovimentacaoCtrcBuilder : FactoryEntityBase<MovimentacaoCtrcBuilder>
    {
        /// <summary>
        /// A field left unset keeps the default of its type: 0 for _numero and the decimal totals,
        /// null for strings, arrays and class references, DateTime.MinValue for the dates, and
        /// false for _cancelado. Criar forwards these defaults unchanged.
        /// </summary>
        private int _numero;
        private ModeloDocumentoFiscal _modeloDocumentoFiscal;
        private string _serie;
        private string _subSerie;
        private DateTime _dataEmissao;
        private DateTime _dataUtilizacao;
        private OperacaoFiscal _operacaoFiscal;
        private TipoCte _tipoCte;
        private ModalidadeFrete _modalidadeFrente;
        private SituacaoCtrc _situacao;
        private PessoaHistorico _emissor;
        private string _chaveCTe;
        private string _chaveCTeReferenciada;
        private IPercentual _percentual;
        private IPISCOFINS _pis;
        private IPISCOFINS _cofins; 
        /// <summary>
        /// The partial totals and _total are independent fields. Nothing here derives _total from
        /// the others, so whatever SetarTotal received is forwarded as is, even if it disagrees
        /// with service and discount values.
        /// </summary>
        private decimal _totalIsento;
        private decimal _totalOutras;
        private decimal _totalServico;
        private decimal _totalDesconto;
        private decimal _totalItens;
        /// <summary>
        /// Holds the linked movement ids exactly as the last AdicionarMovimentacoes call passed
        /// them.
        /// </summary>
        private ObjectId[] _movimentacoes;
        private decimal _total;
        private ObjectId _empresaReferencia;
        private Municipio _municipioInicio;
        private Municipio _municipioFim;
        private string _codigoContabil;
        private IPagamentoRecebimento _recebimento;
        private CentroCusto _centroCusto;
        private PlanoConta _planoConta;
        private Conta _conta;
        private FormaPagamento _formaPagamento;
        private bool _cancelado;
        private string _nomeUsuario;
        /// <summary>
        /// Declared last, and in Criar it is forwarded after _nomeUsuario rather than next to
        /// _percentual.
        /// </summary>
        private IPercentualReformaTributaria _percentualReformaTributaria;

        /// <summary>
        /// Like every setter below, this stores the value without validation and returns this for
        /// chaining. Calling a setter twice keeps only the last value.
        /// </summary>
        public virtual MovimentacaoCtrcBuilder SetarNumero(int numero)
        {
            _numero = numero;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarModelo(ModeloDocumentoFiscal modelo)
        {
            _modeloDocumentoFiscal = modelo;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarSerie(string serie)
        {
            _serie = serie;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarSubserie(string subserie)
        {
            _subSerie = subserie;
            return this;
        }

        /// <summary>
        /// The emission and usage dates are separate values. Criar passes _dataEmissao before
        /// _dataUtilizacao, and neither is compared with the other here.
        /// </summary>
        public virtual MovimentacaoCtrcBuilder SetarDataEmissao(DateTime dataEmissao)
        {
            _dataEmissao = dataEmissao;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarDataUtilizacao(DateTime dataUtilizacao)
        {
            _dataUtilizacao = dataUtilizacao;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            _operacaoFiscal = operacaoFiscal;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarTipoCTe(TipoCte tipoCte)
        {
            _tipoCte = tipoCte;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarModalidadeFrete(ModalidadeFrete modalidadeFrente)
        {
            _modalidadeFrente = modalidadeFrente;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarSituacao(SituacaoCtrc situacao)
        {
            _situacao = situacao;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarEmissor(PessoaHistorico emissor)
        {
            _emissor = emissor;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarChaveCTe(string chaveCTe)
        {
            _chaveCTe = chaveCTe;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarChaveCTeReferenciada(string chaveCTeReferenciada)
        {
            _chaveCTeReferenciada = chaveCTeReferenciada;
            return this;
        }

        /// <summary>
        /// _percentual and _percentualReformaTributaria are filled independently. Setting one does
        /// not fill the other, and either one left unset reaches Criar as null.
        /// </summary>
        public virtual MovimentacaoCtrcBuilder SetarPercentual(IPercentual percentual)
        {
            _percentual = percentual;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria)
        {
            _percentualReformaTributaria = percentualReformaTributaria;
            return this;
        }

        /// <summary>
        /// SetarPis and SetarCofins take the same interface type, so the compiler cannot catch the
        /// two being swapped. Each fills only its own field.
        /// </summary>
        public virtual MovimentacaoCtrcBuilder SetarPis(IPISCOFINS pis)
        {
            _pis = pis;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarCofins(IPISCOFINS cofins)
        {
            _cofins = cofins;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarTotalIsento(decimal totalIsento)
        {
            _totalIsento = totalIsento;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarTotalOutras(decimal totalOutras)
        {
            _totalOutras = totalOutras;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarTotalServico(decimal totalServico)
        {
            _totalServico = totalServico;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarTotalDesconto(decimal totalDesconto)
        {
            _totalDesconto = totalDesconto;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarTotalItens(decimal totalItens)
        {
            _totalItens = totalItens;
            return this;
        }

        /// <summary>
        /// Assigns the array rather than appending to it, so a second call replaces the earlier
        /// ids. A call with no arguments stores an empty array through params, while an explicit
        /// null stores null.
        /// </summary>
        public virtual MovimentacaoCtrcBuilder AdicionarMovimentacoes(params ObjectId[] movimentacoes)
        {
            _movimentacoes = movimentacoes;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarTotal(decimal total)
        {
            _total = total;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarMunicipioInicio(Municipio municipioInicio)
        {
            _municipioInicio = municipioInicio;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarMunicipioFim(Municipio municipioFim)
        {
            _municipioFim = municipioFim;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarCodigoContabil(string codigoContabil)
        {
            _codigoContabil = codigoContabil;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarPagamentoRecebimento(IPagamentoRecebimento recebimento)
        {
            _recebimento = recebimento;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarCentroCusto(CentroCusto centroCusto)
        {
            _centroCusto = centroCusto;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarPlanoConta(PlanoConta planoConta)
        {
            _planoConta = planoConta;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarConta(Conta conta)
        {
            _conta = conta;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarFormaPagamento(FormaPagamento formaPagamento)
        {
            _formaPagamento = formaPagamento;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarCancelado(bool cancelado)
        {
            _cancelado = cancelado;
            return this;
        }

        public virtual MovimentacaoCtrcBuilder SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// Builds a new MovimentacaoCtrc on each call from the current field values. The argument
        /// order must match that constructor exactly: _empresaReferencia comes first, and Ativo,
        /// Versao and Id come last. References such as _movimentacoes, _emissor and the tax objects
        /// are passed rather than copied, so two results of the same builder share them.
        /// </summary>
        public virtual MovimentacaoCtrc Criar()
        {

            return new MovimentacaoCtrc(
                _empresaReferencia,
                _numero,
                _modeloDocumentoFiscal,
                _serie,
                _subSerie,
                _dataEmissao,
                _dataUtilizacao,
                _operacaoFiscal,
                _tipoCte,
                _modalidadeFrente,
                _situacao,
                _emissor,
                _chaveCTe,
                _chaveCTeReferenciada,
                _percentual,
                _pis,
                _cofins,
                _totalIsento,
                _totalOutras,
                _totalServico,
                _totalDesconto,
                _totalItens,
                _movimentacoes,
                _total,
                _municipioInicio,
                _municipioFim, 
                _codigoContabil,
                _recebimento,
                _centroCusto,
                _planoConta,
                _conta,
                _formaPagamento,
                _cancelado,
                _nomeUsuario,
                _percentualReformaTributaria,
                Ativo,
                Versao,
                Id);
        }
    }
}
