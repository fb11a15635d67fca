/*
 * Builds account movement entries (MovimentoConta) through a fluent builder. Callers chain
 * Setar... calls, each of which stores one value in a field and returns the factory, and then call
 * Criar, which passes the stored values to a concrete entry's constructor. The base factory
 * produces a LancamentoManual. Each subclass overrides Criar to build a different entry type from
 * the same shared fields plus a few of its own. Nothing is validated here: Criar reads whatever
 * the fields hold at that moment, and fields are never cleared, so a factory reused for several
 * Criar calls carries earlier values forward.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    /// <summary>
    /// Holds the fields shared by every entry type. Protected fields are read by the subclasses'
    /// Criar overrides, while _historico and _nomeUsuario are private and only reach the
    /// LancamentoManual built here.
    /// </summary>
    public class MovimentoContaFactory : FactoryEntityBase<MovimentoContaFactory>
    {
        protected ObjectId _contaReferencia;
        protected string _planoContaCodigo;
        protected string _centroCustoCodigo;
        protected string _descricao;
        protected string _documento;
        protected DateTime _dataHoraCompetencia;
        protected ObjectId _empresaReferencia;
        /// <summary>
        /// The person reference is passed on only by the payment, receipt and statement factories;
        /// _especie and _isEstorno only by payment and receipt.
        /// </summary>
        protected ObjectId _pessoaReferencia;
        protected string _especie;
        /// <summary>
        /// Private, so no subclass can pass the history text on; only the base Criar uses it.
        /// </summary>
        private string _historico;
        /// <summary>
        /// Also private: the statement factory declares its own field of the same name, and the
        /// reversal factory takes the user through SetarUsuario instead.
        /// </summary>
        private string _nomeUsuario;
        protected bool _isEstorno;
        protected PropriedadeRural _propriedadeRural;
        protected TipoDocumento _tipoDocumento;
        protected TipoLancamento _tipoLancamento;

        /// <summary>
        /// Passed on only by the payment and receipt factories; the manual, statement, transfer and
        /// reversal entries never receive it.
        /// </summary>
        protected ObjectId _parcelaReferencia;

        public virtual MovimentoContaFactory SetarContaReferencia(ObjectId contaReferencia)
        {
            this._contaReferencia = contaReferencia;

            return this;
        }

        /// <summary>
        /// The string is parsed with ObjectId.TryParse and the result is ignored. A null or
        /// malformed value leaves the field as the empty ObjectId and replaces any reference set
        /// earlier, so no exception is thrown here.
        /// </summary>
        public virtual MovimentoContaFactory SetarContaReferencia(string contaReferencia)
        {
            ObjectId.TryParse(contaReferencia, out this._contaReferencia);

            return this;
        }

        public virtual MovimentoContaFactory SetarPlanoContaCodigo(string planoContaCodigo)
        {
            this._planoContaCodigo = planoContaCodigo;

            return this;
        }

        public virtual MovimentoContaFactory SetarCentroCustoCodigo(string centroCustoCodigo)
        {
            this._centroCustoCodigo = centroCustoCodigo;

            return this;
        }

        public virtual MovimentoContaFactory SetarDescricao(string descricao)
        {
            this._descricao = descricao;

            return this;
        }

        public virtual MovimentoContaFactory SetarHistorico(string historico)
        {
            this._historico = historico;

            return this;
        }

        public virtual MovimentoContaFactory SetarDocumento(string documento)
        {
            this._documento = documento;

            return this;
        }

        public virtual MovimentoContaFactory SetarDataHoraCompetencia(DateTime dataHoraCompetencia)
        {
            this._dataHoraCompetencia = dataHoraCompetencia;

            return this;
        }

        /// <summary>
        /// Same parsing rule as the string overload of SetarContaReferencia: an unparsable value
        /// stores the empty ObjectId.
        /// </summary>
        public virtual MovimentoContaFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            ObjectId.TryParse(empresaReferencia, out this._empresaReferencia);

            return this;
        }

        /// <summary>
        /// Stores into the base's private field, which only the base Criar reads. The statement
        /// factory overrides this method to fill its own field, and on the reversal factory this
        /// call does not affect the created entry.
        /// </summary>
        public virtual MovimentoContaFactory SetarNomeUsuario(string nomeUsuario)
        {
            this._nomeUsuario = nomeUsuario;

            return this;
        }

        public virtual MovimentoContaFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            this._empresaReferencia = empresaReferencia;

            return this;
        }

        /// <summary>
        /// Every Criar in this document passes this credit/debit value to its entry constructor.
        /// </summary>
        public virtual MovimentoContaFactory SetarCreditoDebito(CreditoDebito creditoDebito)
        {
            this._creditoDebito = creditoDebito;
            return this;
        }

        public virtual MovimentoContaFactory SetarPessoaReferencia(ObjectId pessoaReferencia)
        {
            this._pessoaReferencia = pessoaReferencia;

            return this;
        }

        public virtual MovimentoContaFactory SetarEspecie(string especie)
        {
            this._especie = especie;

            return this;
        }

        /// <summary>
        /// Read only by the payment and receipt factories; the base Criar builds LancamentoManual
        /// without it.
        /// </summary>
        public virtual MovimentoContaFactory SetarIsEstorno(bool isEstorno)
        {
            this._isEstorno = isEstorno;

            return this;
        }
        public virtual MovimentoContaFactory SetarPropriedadeRural(PropriedadeRural propriedadeRural)
        {
            this._propriedadeRural = propriedadeRural;

            return this;
        }

        public virtual MovimentoContaFactory SetarTipoDocumento(TipoDocumento tipoDocumento)
        {
            this._tipoDocumento = tipoDocumento;

            return this;
        }

        public virtual MovimentoContaFactory SetarTipoLancamento(TipoLancamento tipoLancamento)
        {
            this._tipoLancamento = tipoLancamento;

            return this;
        }

        public virtual MovimentoContaFactory SetarParcelaReferencia(ObjectId parcelaReferencia)
        {
            _parcelaReferencia = parcelaReferencia;

            return this;
        }

        /// <summary>
        /// Builds a LancamentoManual from the current field values, including history and user
        /// name. Ativo, Versao and Id are inherited members read at call time. Arguments are
        /// positional, so any change to the LancamentoManual constructor's parameter order must be
        /// mirrored here.
        /// </summary>
        public virtual MovimentoConta Criar()
        {
            return new LancamentoManual(_historico,
                                       _descricao,
                                       _documento,
                                       _creditoDebito,
                                       _empresaReferencia,
                                       _contaReferencia,
                                       _planoContaCodigo,
                                       _centroCustoCodigo,
                                       _dataHoraCompetencia,
                                       _nomeUsuario,
                                       this._propriedadeRural,
                                       this._tipoDocumento,
                                       this._tipoLancamento,
                                       this.Ativo,
                                       this.Versao,
                                       this.Id);
        }
    }

    /// <summary>
    /// Produces a LancamentoPagamento. It uses person, species, reversal flag and installment
    /// reference on top of the shared fields, but no history text or user name.
    /// </summary>
    public class MovimentoContaPagamentoFactory : MovimentoContaFactory
    {
        public override MovimentoConta Criar()
        {
            return new LancamentoPagamento(_descricao,
                                         _documento,
                                         _creditoDebito,
                                         _empresaReferencia,
                                         _contaReferencia,
                                         _planoContaCodigo,
                                         _centroCustoCodigo,
                                         _dataHoraCompetencia,
                                         _pessoaReferencia,
                                         _especie,
                                         this._isEstorno,
                                         this._propriedadeRural,
                                         this._tipoDocumento,
                                         this._tipoLancamento,
                                         this._parcelaReferencia,
                                         this.Ativo,
                                         this.Versao,
                                         this.Id);
        }
    }
    /// <summary>
    /// Passes exactly the same values, in the same order, as the payment factory, but builds a
    /// LancamentoRecebimento.
    /// </summary>
    public class MovimentoContaRecebimentoFactory : MovimentoContaFactory
    {
        public override MovimentoConta Criar()
        {
            return new LancamentoRecebimento(_descricao,
                                        _documento,
                                        _creditoDebito,
                                        _empresaReferencia,
                                        _contaReferencia,
                                        _planoContaCodigo,
                                        _centroCustoCodigo,
                                        _dataHoraCompetencia,
                                        _pessoaReferencia,
                                        _especie,
                                        this._isEstorno,
                                        this._propriedadeRural,
                                        this._tipoDocumento,
                                        this._tipoLancamento,
                                        this._parcelaReferencia,
                                        this.Ativo,
                                        this.Versao,
                                        this.Id);
        }
    }

    public class MovimentoContaExtratoFactory : MovimentoContaFactory
    {
        /// <summary>
        /// Hides the base's private field of the same name. This override of SetarNomeUsuario
        /// writes here and this Criar reads here, so the base field stays unused for this factory.
        /// </summary>
        private string _nomeUsuario;

        public override MovimentoContaFactory SetarNomeUsuario(string nomeUsuario)
        {
            // The name goes through IsEmptyUseNull before being stored, unlike the base setter,
            // which stores it as given.
            _nomeUsuario = nomeUsuario.IsEmptyUseNull();

            return this;
        }

        public override MovimentoConta Criar()
        {
            // Argument order differs from the other factories: property, document type and entry
            // type come before the person reference and user name.
            return new LancamentoExtrato(_descricao,
                                       _documento,
                                       _creditoDebito,
                                       _empresaReferencia,
                                       _contaReferencia,
                                       _planoContaCodigo,
                                       _centroCustoCodigo,
                                       _dataHoraCompetencia,
                                       this._propriedadeRural,
                                       this._tipoDocumento,
                                       this._tipoLancamento,
                                       _pessoaReferencia,
                                       _nomeUsuario,
                                       this.Ativo,
                                       this.Versao,
                                       this.Id);
        }
    }

    /// <summary>
    /// Builds a LancamentoTransferencia. Person, species, reversal flag and installment reference
    /// set on this factory are not passed on.
    /// </summary>
    public class MovimentoContaTransferenciaFactory : MovimentoContaFactory
    {
        private string _observacao;

        /// <summary>
        /// Returns the subclass type, but every inherited setter returns MovimentoContaFactory. In
        /// one fluent chain this must therefore come before any inherited setter, or the result
        /// must be cast back. Example: new
        /// MovimentoContaTransferenciaFactory().SetarObservacao(x).SetarDescricao(y).Criar()
        /// compiles, while calling SetarObservacao after SetarDescricao does not.
        /// </summary>
        public virtual MovimentoContaTransferenciaFactory SetarObservacao(string observacao)
        {
            this._observacao = observacao.IsEmptyUseNull();

            return this;
        }

        public override MovimentoConta Criar()
        {
            // The observation is the first positional argument, ahead of the description.
            return new LancamentoTransferencia(_observacao,
                                       _descricao,
                                       _documento,
                                       _creditoDebito,
                                       _empresaReferencia,
                                       _contaReferencia,
                                       _planoContaCodigo,
                                       _centroCustoCodigo,
                                       _dataHoraCompetencia,
                                       this._propriedadeRural,
                                       this._tipoDocumento,
                                       this._tipoLancamento,
                                       this.Ativo,
                                       this.Versao,
                                       this.Id);
        }
    }

    /// <summary>
    /// Builds a LancamentoManualEstorno, which also carries the id of the entry it reverses and a
    /// user name supplied through SetarUsuario.
    /// </summary>
    public class MovimentoContaLancamentoManualEstornoFactory : MovimentoContaFactory
    {
        private string _usuario;
        private ObjectId _referenciaLancamentoOrigem;

        /// <summary>
        /// Same chaining rule as SetarObservacao: in one chain, call this and
        /// SetarReferenciaLancamentoOrigem before any inherited setter.
        /// </summary>
        public virtual MovimentoContaLancamentoManualEstornoFactory SetarUsuario(string nomeUsuario)
        {
            _usuario = nomeUsuario.IsEmptyUseNull();

            return this;
        }

        /// <summary>
        /// If this is never called, the origin reference stays the default ObjectId and is passed
        /// to the constructor as such.
        /// </summary>
        public virtual MovimentoContaLancamentoManualEstornoFactory SetarReferenciaLancamentoOrigem(ObjectId referenciaLancamentoOrigem)
        {
            _referenciaLancamentoOrigem = referenciaLancamentoOrigem;

            return this;
        }

        public override MovimentoConta Criar()
        {
            return new LancamentoManualEstorno(_descricao,
                                               _documento,
                                               _creditoDebito,
                                               _empresaReferencia,
                                               _contaReferencia,
                                               _planoContaCodigo,
                                               _centroCustoCodigo,
                                               _dataHoraCompetencia,
                                               _usuario,
                                               this._propriedadeRural,
                                               this._tipoDocumento,
                                               this._tipoLancamento,
                                               this._referenciaLancamentoOrigem,
                                               this.Ativo,
                                               this.Versao,
                                               this.Id);
        }
    }
}
