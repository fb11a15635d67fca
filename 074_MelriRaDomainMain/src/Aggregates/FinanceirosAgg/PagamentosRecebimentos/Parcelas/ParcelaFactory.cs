/*
 * Collects the values of one installment through chained Setar calls, then builds it in Criar,
 * which picks one of eight concrete installment types from flags and field values. Each Setar
 * method only stores its argument and returns the same instance, so calls can come in any order
 * and nothing is checked until Criar. Criar reads the stored state together with Ativo, Versao and
 * Id and never clears any of it, so a reused instance carries earlier values into the next build.
 * Payment types are decided first, then boleto, manual, plain, digital wallet and card receipts.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    /// <summary>
    /// Ativo, Versao and Id, passed last to every constructor in Criar, come from the
    /// FactoryEntityBase&lt;ParcelaFactory&gt; base.
    /// </summary>
    public class ParcelaFactory : FactoryEntityBase<ParcelaFactory>
    {
        /// <summary>
        /// These fields are protected so factory subclasses can read or fill them. A field that is
        /// never set keeps its default (null, zero, false or DateTime.MinValue) and reaches the
        /// constructor as is.
        /// </summary>
        protected int Ordem;
        protected string Descricao;
        protected string Documento;
        /// <summary>
        /// Criar excludes a Pessoa of type Consumidor from the non-manual boleto receipt.
        /// </summary>
        protected Pessoa Pessoa;
        protected Pessoa Empresa;
        protected DateTime Vencimento;
        /// <summary>
        /// Compared by calendar day with Vencimento in the non-manual boleto test, so a never-set
        /// value is DateTime.MinValue and only matches a Vencimento on that same day.
        /// </summary>
        private DateTime _dataEmissao;
        protected decimal Valor;
        /// <summary>
        /// Criar reads PodeGerarBoletoManual only after the earlier conditions of a boleto branch
        /// hold, since &amp;&amp; short-circuits.
        /// </summary>
        protected EspeciePagamento EspeciePagamento;
        protected PlanoConta PlanoConta;
        protected CentroCusto CentroCusto;
        /// <summary>
        /// Criar builds a boleto type only when this is an AgenciaBoleto.
        /// </summary>
        protected Conta Conta;
        protected string NomeUsuario;

        /// <summary>
        /// Private state read only by Criar: _pagamento and _manual steer the first branches,
        /// _referencia reaches every constructor, and the boleto line, barcode and Pix fields reach
        /// only the two payment types. The remaining fields reach only receipt types.
        /// </summary>
        private bool _manual;
        private IJuro _juro;
        private Multa _multa;
        private long _referencia;
        private string _nossoNumero;
        private Taxa _taxaRede;
        private string _descricaoRede;
        private bool _isCarteiraDigital;
        private ObjectId _pessoaDocumentoFiscalReferencia;
        private string _pessoaDocumentoFiscalNome;
        protected string Observacao;
        private bool _pagamento;
        private bool _gerarBoleto;
        private string _contratoReferenciaFaturaFiscal;
        private string _movimentacaoReferenciaFaturaFiscal;
        private string _idDePagar;
        private string _linhaDigitavelBoleto;
        private string _codigoBarrasBoleto;
        private string _pixCopiaECola;

        public virtual ParcelaFactory SetarOrdem(int ordem)
        {
            Ordem = ordem;
            return this;
        }

        public virtual ParcelaFactory SetarDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual ParcelaFactory SetarDocumento(string documento)
        {
            Documento = documento;
            return this;
        }

        public virtual ParcelaFactory SetarPessoa(Pessoa pessoa)
        {
            Pessoa = pessoa;
            return this;
        }

        public virtual ParcelaFactory SetarEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return this;
        }

        public virtual ParcelaFactory SetarVencimento(DateTime vencimento)
        {
            Vencimento = vencimento;
            return this;
        }

        public virtual ParcelaFactory SetarValor(decimal valor)
        {
            Valor = valor;
            return this;
        }

        public virtual ParcelaFactory SetarEspeciePagamento(EspeciePagamento especiePagamento)
        {
            EspeciePagamento = especiePagamento;
            return this;
        }

        public virtual ParcelaFactory SetarCentroCusto(CentroCusto centroCusto)
        {
            CentroCusto = centroCusto;
            return this;
        }

        public virtual ParcelaFactory SetarPlanoConta(PlanoConta planoConta)
        {
            PlanoConta = planoConta;
            return this;
        }

        public virtual ParcelaFactory SetarConta(Conta conta)
        {
            Conta = conta;
            return this;
        }

        public virtual ParcelaFactory SetarNomeUsuario(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;
            return this;
        }

        public virtual ParcelaFactory SetarDataEmissao(DateTime dataEmissao)
        {
            _dataEmissao = dataEmissao;
            return this;
        }

        /// <summary>
        /// Takes no argument, so the flag can only be switched on; after this call every later
        /// Criar on the instance builds a payment.
        /// </summary>
        public virtual ParcelaFactory SetarPagamento()
        {
            _pagamento = true;
            return this;
        }

        /// <summary>
        /// Unlike SetarPagamento, this can clear the flag again through SetarManual(false).
        /// </summary>
        public virtual ParcelaFactory SetarManual(bool manual = true)
        {
            _manual = manual;
            return this;
        }

        public virtual ParcelaFactory SetarJuro(IJuro juro)
        {
            _juro = juro;
            return this;
        }

        /// <summary>
        /// Like the juro, the multa reaches only the boleto, manual and plain receipt constructors;
        /// card and digital wallet receipts do not take it.
        /// </summary>
        public virtual ParcelaFactory SetarMulta(Multa multa)
        {
            _multa = multa;
            return this;
        }

        public virtual ParcelaFactory SetarReferencia(long referencia)
        {
            _referencia = referencia;
            return this;
        }

        /// <summary>
        /// Read only by the two boleto receipt branches, where it is the first constructor
        /// argument.
        /// </summary>
        public virtual ParcelaFactory SetarNossoNumero(string nossoNumero)
        {
            _nossoNumero = nossoNumero;
            return this;
        }

        /// <summary>
        /// Reaches only the digital wallet and card receipt types.
        /// </summary>
        public virtual ParcelaFactory SetarTaxaRede(Taxa taxa)
        {
            _taxaRede = taxa;
            return this;
        }

        /// <summary>
        /// A non-empty value sends a receipt that is neither manual nor boleto to the digital
        /// wallet or card type. Null or empty gives a plain ParcelaRecebimento.
        /// </summary>
        public virtual ParcelaFactory SetarDescricaoRede(string descricaoRede)
        {
            _descricaoRede = descricaoRede;
            return this;
        }

        /// <summary>
        /// Consulted only when _descricaoRede is non-empty: true selects
        /// ParcelaRecebimentoCarteiraDigital, false ParcelaRecebimentoCartao.
        /// </summary>
        public virtual ParcelaFactory SetarIsCarteiraDigital(bool isCarteiraDigital)
        {
            _isCarteiraDigital = isCarteiraDigital;
            return this;
        }

        /// <summary>
        /// Passed, together with the fiscal document name, only to the digital wallet and card
        /// types.
        /// </summary>
        public virtual ParcelaFactory SetarPessoaDocumentoFiscalReferencia(ObjectId pessoaDocumentoFiscalReferencia)
        {
            _pessoaDocumentoFiscalReferencia = pessoaDocumentoFiscalReferencia;
            return this;
        }

        public virtual ParcelaFactory SetarPessoaDocumentoFiscalNome(string pessoaDocumentoFiscalNome)
        {
            _pessoaDocumentoFiscalNome = pessoaDocumentoFiscalNome;
            return this;
        }

        public virtual ParcelaFactory SetarObservacao(string observacao)
        {
            Observacao = observacao;
            return this;
        }

        /// <summary>
        /// Only a request. A boleto type is built only if Conta is AgenciaBoleto and the species
        /// allows it, and for non-manual receipts the further checks in Criar must hold too.
        /// </summary>
        public virtual ParcelaFactory SetarGerarBoleto(bool gerarBoleto)
        {
            _gerarBoleto = gerarBoleto;
            return this;
        }

        public virtual ParcelaFactory SetarContratoReferenciaFaturaFiscal(string contratoReferenciaFaturaFiscal)
        {
            _contratoReferenciaFaturaFiscal = contratoReferenciaFaturaFiscal;
            return this;
        }

        public virtual ParcelaFactory SetarMovimentacaoReferenciaFaturaFiscal(string movimentacaoReferenciaFaturaFiscal)
        {
            _movimentacaoReferenciaFaturaFiscal = movimentacaoReferenciaFaturaFiscal;
            return this;
        }

        /// <summary>
        /// Reaches every receipt constructor, as do the two fatura fiscal references, but no
        /// payment constructor.
        /// </summary>
        public virtual ParcelaFactory SetarIdDePagar(string idDePagar)
        {
            _idDePagar = idDePagar;
            return this;
        }

        /// <summary>
        /// Together with the barcode and Pix copy-and-paste strings, this reaches only
        /// ParcelaPagamento and ParcelaPagamentoManual.
        /// </summary>
        public virtual ParcelaFactory SetarLinhaDigitavelBoleto(string linhaDigitavelBoleto)
        {
            _linhaDigitavelBoleto = linhaDigitavelBoleto;
            return this;
        }

        public virtual ParcelaFactory SetarCodigoBarrasBoleto(string codigoBarrasBoleto)
        {
            _codigoBarrasBoleto = codigoBarrasBoleto;
            return this;
        }

        public virtual ParcelaFactory SetarPixCopiaECola(string pixCopiaECola)
        {
            _pixCopiaECola = pixCopiaECola;
            return this;
        }

        /// <summary>
        /// Tests the branches from top to bottom and returns the first match, so their order
        /// decides precedence: _pagamento outranks every receipt flag, and _manual outranks the
        /// network fields. Payment constructors take Vencimento before _dataEmissao, while every
        /// receipt constructor takes _dataEmissao first. Boleto constructors also start with
        /// _nossoNumero. Keep these orders when editing the argument lists.
        /// </summary>
        public virtual Parcela Criar()
        {
            // With _pagamento set, _manual alone chooses ParcelaPagamentoManual over
            // ParcelaPagamento. For receipts, a boleto needs _gerarBoleto, an AgenciaBoleto Conta
            // and PodeGerarBoletoManual. A non-manual boleto also needs a Pessoa that is not
            // Consumidor and a due day that differs from the issue day, comparing .Date only, so
            // one due later on its issue day falls through. A manual receipt that fails the boleto
            // test becomes ParcelaRecebimentoManual, whatever the network fields hold.
            if (_pagamento && _manual)
                return new ParcelaPagamentoManual(Ordem, Descricao, Documento, Pessoa, Vencimento, _dataEmissao,
                    Valor, EspeciePagamento, PlanoConta, CentroCusto, Conta, NomeUsuario, Empresa,
                    Observacao, _referencia, _linhaDigitavelBoleto, _codigoBarrasBoleto, _pixCopiaECola, 
                    Ativo, Versao, Id);

            else if (_pagamento)
                return new ParcelaPagamento(Ordem, Descricao, Documento, Pessoa, Vencimento, _dataEmissao,
                                            Valor, EspeciePagamento, PlanoConta, CentroCusto, Conta, NomeUsuario, Empresa,
                                            Observacao, _referencia, _linhaDigitavelBoleto, _codigoBarrasBoleto, _pixCopiaECola,
                                            Ativo, Versao, Id);

            else if (_gerarBoleto && Conta is AgenciaBoleto && _manual && EspeciePagamento.PodeGerarBoletoManual)
                return new ParcelaRecebimentoBoletoManual(_nossoNumero, Ordem, Descricao, Documento, Pessoa, _dataEmissao, Vencimento,
                    Valor, EspeciePagamento, PlanoConta, CentroCusto, Conta, NomeUsuario, Empresa,
                    _juro, _multa, _referencia, Observacao, _contratoReferenciaFaturaFiscal, 
                    _movimentacaoReferenciaFaturaFiscal, _idDePagar, Ativo, Versao, Id);

            else if (_manual)
                return new ParcelaRecebimentoManual(Ordem, Descricao, Documento, Pessoa, _dataEmissao, Vencimento,
                    Valor, EspeciePagamento, PlanoConta, CentroCusto, Conta, NomeUsuario, Empresa,
                     _juro, _multa, _referencia, Observacao, _contratoReferenciaFaturaFiscal, 
                     _movimentacaoReferenciaFaturaFiscal, _idDePagar, Ativo, Versao, Id);

            else if (_gerarBoleto &&
                     Conta is AgenciaBoleto &&
                     EspeciePagamento.PodeGerarBoletoManual &&
                     !(Pessoa is Consumidor) &&
                     !Vencimento.Date.Equals(_dataEmissao.Date))
                return new ParcelaRecebimentoBoleto(_nossoNumero, Ordem, Descricao, Documento, Pessoa, _dataEmissao, Vencimento,
                                                Valor, EspeciePagamento, PlanoConta, CentroCusto, Conta, NomeUsuario, Empresa,
                                                _juro, _multa, _referencia, Observacao, _contratoReferenciaFaturaFiscal,
                                                _movimentacaoReferenciaFaturaFiscal, _idDePagar, Ativo, Versao, Id);

            else if (String.IsNullOrEmpty(_descricaoRede))
                return new ParcelaRecebimento(Ordem, Descricao, Documento, Pessoa, _dataEmissao, Vencimento,
                                              Valor, EspeciePagamento, PlanoConta, CentroCusto, Conta, NomeUsuario, Empresa,
                                              _juro, _multa, _referencia, Observacao, _contratoReferenciaFaturaFiscal,
                                              _movimentacaoReferenciaFaturaFiscal, _idDePagar, Ativo, Versao, Id);

            else if (_isCarteiraDigital)
                return new ParcelaRecebimentoCarteiraDigital(Ordem, Descricao, Documento, Pessoa, _dataEmissao, Vencimento,
                                                             Valor, EspeciePagamento, PlanoConta, CentroCusto, Conta, NomeUsuario, Empresa,
                                                             _referencia, _descricaoRede, _taxaRede, 
                                                             _pessoaDocumentoFiscalReferencia, _pessoaDocumentoFiscalNome, Observacao,
                                                             _contratoReferenciaFaturaFiscal, _movimentacaoReferenciaFaturaFiscal,
                                                             _idDePagar, Ativo, Versao, Id);

            else
                return new ParcelaRecebimentoCartao(Ordem, Descricao, Documento, Pessoa, _dataEmissao, Vencimento,
                                                   Valor, EspeciePagamento, PlanoConta, CentroCusto, Conta, NomeUsuario, Empresa,
                                                   _referencia, _descricaoRede, _taxaRede, 
                                                   _pessoaDocumentoFiscalReferencia, _pessoaDocumentoFiscalNome, Observacao,
                                                   _contratoReferenciaFaturaFiscal, _movimentacaoReferenciaFaturaFiscal,
                                                   _idDePagar, Ativo, Versao, Id);
        }
    }
}
