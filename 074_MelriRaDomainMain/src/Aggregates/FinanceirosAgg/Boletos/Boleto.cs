/*
 * Models a bank payment slip (boleto) stored in the Mongo "Boletos" collection. The full
 * constructor checks three required references, copies all fields, records search info, and
 * derives IdentificacaoTitulo from the formatted number. After that, the public methods move the
 * slip between SituacaoBoleto states, some of them stamping DataProcessamento with local time.
 * Desativar turns deactivation of an issued or registered slip into a withdrawal request. The
 * anticipation fields are set together by Antecipar and cleared together by RemoverAntecipacao.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos
{
    [CollectionNameAttribute("Boletos")]
    public class Boleto : Entity, IEntityEmpresa
    {
        /// <summary>
        /// Not filled by either constructor; it stays null until SetarParcelaRecebimento is called,
        /// and ParcelaRecebimento only exposes it read-only.
        /// </summary>
        private ParcelaRecebimentoBoleto parcelaRecebimento;

        #region Constructors

        /// <summary>
        /// Chamado no mapeamento do mongo
        /// </summary>
        public Boleto()
        {
        }

        #endregion

        #region Construtor

        public Boleto(ObjectId contaReferencia, ObjectId empresaReferencia, string nossoNumero, SituacaoBoleto situacao,
            DateTime dataProcessamento, DateTime dataRemessa, int numeroSequencialArquivoRemessaDiaria,
            int numeroSequencialArquivo, ObjectId parcelaReceberReferencia, string nossoNumeroFormatado, string documento, bool solicitacaoDeBaixa, bool alteracaoVencimento, bool antecipado,
            DateTime dataAntecipacao, string parcelaPagamentoAntecipacaoReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(),
            MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            : base(ativo, versao, id)
        {
            // The constructor asserts that only these three ObjectIds are non-default; the string,
            // date and flag arguments are stored as given.
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));
            AssertionConcern.AssertArgumentFalse(contaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Conta", GetType().Name));
            AssertionConcern.AssertArgumentFalse(parcelaReceberReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Parcela recebimento", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            Documento = documento;
            Situacao = situacao;
            DataProcessamento = dataProcessamento;
            DataRemessa = dataRemessa;
            NumeroSequencialArquivoRemessaDiaria = numeroSequencialArquivoRemessaDiaria;
            NumeroSequencialArquivo = numeroSequencialArquivo;
            ContaReferencia = contaReferencia;
            ParcelaReceberReferencia = parcelaReceberReferencia;
            NossoNumero = nossoNumero;
            NossoNumeroFormatado = nossoNumeroFormatado;
            SolicitacaoDeBaixa = solicitacaoDeBaixa;
            AlteracaoVencimento = alteracaoVencimento;
            Antecipado = antecipado;
            DataAntecipacao = dataAntecipacao;
            ParcelaPagamentoAntecipacaoReferencia = parcelaPagamentoAntecipacaoReferencia;

            // Registers nossoNumero, then the formatted number, then documento as search info, so
            // a lookup by any of the three can match this slip.
            AdicionarInformacaoPesquisa(nossoNumero);
            AdicionarInformacaoPesquisa(nossoNumeroFormatado);
            AdicionarInformacaoPesquisa(documento);

            // Runs after the assignments and reads the argument directly. For "12.345/6-7", the
            // split gives "12.345/6" as the first part, which is then passed to
            // RemoverPontoBarraHifen. Without any '-', the whole string is used.
            SetarIdentificaoTitulo(nossoNumeroFormatado);
        }

        #endregion

        /// <summary>
        /// Referente ao emitente
        /// </summary>
        [IndexAttribute("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        [IndexAttribute("NossoNumero")]
        public virtual string NossoNumero { get; protected set; }
        public virtual string NossoNumeroFormatado { get; protected set; }
        public virtual string IdentificacaoTitulo { get; protected set; }

        public virtual SituacaoBoleto Situacao { get; protected set; }
        public virtual DateTime DataProcessamento { get; protected set; }
        public virtual DateTime DataRemessa { get; protected set; }
        public virtual ObjectId ParcelaReceberReferencia { get; protected set; }
        public virtual int NumeroSequencialArquivoRemessaDiaria { get; protected set; }
        public virtual int NumeroSequencialArquivo { get; protected set; }
        public virtual ParcelaRecebimentoBoleto ParcelaRecebimento { get { return parcelaRecebimento; } }
        public virtual ObjectId ContaReferencia { get; protected set; }
        public virtual string Documento { get; protected set; }
        public virtual bool SolicitacaoDeBaixa { get; protected set; }
        public virtual bool AlteracaoVencimento { get; protected set; }
        public virtual bool Antecipado { get; protected set; }
        public virtual DateTime DataAntecipacao { get; protected set; }
        public virtual string ParcelaPagamentoAntecipacaoReferencia { get; protected set; }

        /// <summary>
        /// Public entry for callers outside the hierarchy to append extra search info after
        /// construction.
        /// </summary>
        public virtual void AdicionarInformacaoPesquisaBoleto(string info)
        {
            AdicionarInformacaoPesquisa(info);
        }

        public virtual void SetarParcelaRecebimento(ParcelaRecebimentoBoleto parcela)
        {
            parcelaRecebimento = parcela;
        }

        /// <summary>
        /// Moves the slip to AguardandoPagamento, raises the withdrawal-request flag and stamps
        /// DataProcessamento with local time. Desativar also reaches this path.
        /// </summary>
        public virtual void EnviarSolicitacaoDeBaixa()
        {
            Situacao = SituacaoBoleto.AguardandoPagamento;

            SolicitacaoDeBaixa = true;
            DataProcessamento = DateTime.Now;
        }

        /// <summary>
        /// Liquidation also stamps DataProcessamento, unlike Baixar and RegistradoNoBancoStatus.
        /// </summary>
        public virtual void Liquidar()
        {
            Situacao = SituacaoBoleto.Liquidado;
            DataProcessamento = DateTime.Now;
        }

        /// <summary>
        /// Copies only the Id from the given slip onto this instance and returns this instance;
        /// every other field keeps its current value.
        /// </summary>
        public virtual Boleto Atualizar(Boleto boleto)
        {
            this.Id = boleto.Id;

            return this;
        }

        #region Métodos Privados

        private void SetarIdentificaoTitulo(string nossoNumeroFormatado)
        {
            var partes = nossoNumeroFormatado.Split(new char[] { '-' });
            this.IdentificacaoTitulo = partes[0].RemoverPontoBarraHifen();
        }

        #endregion

        #region Ações da Entidade

        public override void Desativar()
        {
            // An issued or registered slip is not deactivated through the base class. It gets a
            // withdrawal request instead, and base.Desativar is skipped. Every other situation
            // falls through to base.Desativar.
            if (Situacao == SituacaoBoleto.Emitido || Situacao == SituacaoBoleto.Registrado)
            {
                EnviarSolicitacaoDeBaixa();
            }
            else
            {
                base.Desativar();
            }
        }

        #endregion

        /// <summary>
        /// Changes only Situacao; DataProcessamento keeps its previous value.
        /// </summary>
        public virtual void Baixar()
        {
            Situacao = SituacaoBoleto.Baixado;
        }

        public virtual void RegistradoNoBancoStatus()
        {
            Situacao = SituacaoBoleto.Registrado;
        }

        /// <summary>
        /// Replaces both numbers only. IdentificacaoTitulo and the search info keep the values
        /// derived at construction.
        /// </summary>
        public virtual void SetarNossoNumero(string nossoNumero, string nossoNumeroFormatado)
        {
            NossoNumero = nossoNumero;
            NossoNumeroFormatado = nossoNumeroFormatado;
        }

        /// <summary>
        /// Every call refreshes DataAntecipacao and overwrites the reference, even when the slip
        /// was already anticipated; the flag is only raised if it was false.
        /// </summary>
        public virtual void Antecipar(string parcelaPagamentoAntecipacaoReferencia)
        {
            DataAntecipacao = DateTime.Now;

            if (Antecipado == false)
            {
                Antecipado = true;
            }

            this.ParcelaPagamentoAntecipacaoReferencia = parcelaPagamentoAntecipacaoReferencia;
        }

        /// <summary>
        /// Restores the non-anticipated state as a group: DateTime.MinValue for the date, false for
        /// the flag and an empty string for the reference.
        /// </summary>
        public virtual void RemoverAntecipacao()
        {
            DataAntecipacao = DateTime.MinValue;
            Antecipado = false;
            ParcelaPagamentoAntecipacaoReferencia = string.Empty;
        }
    }
}
