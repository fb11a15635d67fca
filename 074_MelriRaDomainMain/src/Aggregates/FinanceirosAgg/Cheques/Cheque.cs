/*
 * Models a cheque as an abstract stored entity that holds bank details, amount, dates, the people
 * involved, the ids of linked installments and a growing list of history entries. The protected
 * constructor checks its inputs, keeps the bank only as its sequential id, registers search terms
 * and records an "included" history entry. Atualizar, Compensar, Devolver and Desativar change
 * situation, dates or active state and then append a matching history entry, returning the same
 * instance so calls can be chained. The installment methods append parcel ids to
 * ParcelasReferencia, and the quitted variant also logs a history entry.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    [CollectionName("Cheques")]
    public abstract class Cheque : Entity, IEntityEmpresa
    {
        #region Propriedades

        public virtual SituacaoCheque Situacao { get; protected set; }

        public virtual long BancoReferencia { get; protected set; }
        /// <summary>
        /// Not stored: the bank is looked up again from BancoReferencia on every read, so it
        /// follows any change to that id.
        /// </summary>
        public virtual Banco Banco => BancoValueObjectService.ObterBancoPorIdSequencial(BancoReferencia);

        public virtual string Agencia { get; protected set; }
        public virtual string Conta { get; protected set; }
        public virtual string Numero { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual DateTime Emissao { get; protected set; }
        public virtual DateTime PreDatado { get; protected set; }

        public virtual PessoaCheque EmissorCheque { get; protected set; }
        /// <summary>
        /// Set together with EmpresaReferencia in the constructor, which holds this object's Id.
        /// The two must be kept in step.
        /// </summary>
        public virtual PessoaChequeReferencia Empresa { get; protected set; }
        public virtual PessoaChequeReferencia PessoaReferencia { get; protected set; }

        public virtual IEnumerable<ObjectId> ParcelasReferencia { get; protected set; }

        /// <summary>
        /// Compensacao and Devolucao stay at DateTime.MinValue until Compensar, Devolver or
        /// Atualizar assigns them.
        /// </summary>
        public virtual DateTime Compensacao { get; protected set; }
        public virtual DateTime Devolucao { get; protected set; }

        public virtual IEnumerable<HistoricoCheque> HistoricosCheque { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual string Observacao { get; protected set; }

        #endregion Propriedades

        #region Construtores

        protected Cheque(Banco banco,
                      string agencia,
                      string conta,
                      string numero,
                      decimal valor,
                      DateTime emissao,
                      DateTime preDatado,
                      string nomeUsuario,
                      PessoaCheque emissorCheque,
                      PessoaChequeReferencia empresaReferencia,
                      PessoaChequeReferencia pessoaReferencia,
                      IEnumerable<ObjectId> parcelasReferencia,
                      string observacao,
                      bool ativo,
                      TimeSpan versao,
                      ObjectId id) : base(ativo, versao, id)
        {
            // Agencia, Conta and Numero must have at least one character, Valor must be above
            // zero, so 0 is rejected, and Emissao must not be DateTime.MinValue. PessoaReferencia,
            // PreDatado, ParcelasReferencia and Observacao are not checked. A PreDatado of
            // MinValue is later read by Atualizar as "not pre-dated".
            AssertionConcern.AssertArgumentNotNull(banco, "O Banco informado não é válido");
            AssertionConcern.AssertArgumentLength(agencia, 1, int.MaxValue, string.Format(Resources.Messages.exception_Invalido, "Agencia", GetType().Name));
            AssertionConcern.AssertArgumentLength(conta, 1, int.MaxValue, string.Format(Resources.Messages.exception_Invalido, "Conta", GetType().Name));
            AssertionConcern.AssertArgumentLength(numero, 1, int.MaxValue, string.Format(Resources.Messages.exception_Invalido, "Numero", GetType().Name));
            AssertionConcern.AssertArgumentTrue(valor > 0, string.Format(Resources.Messages.exception_Invalido, "Valor", GetType().Name));
            AssertionConcern.AssertArgumentFalse(emissao == DateTime.MinValue, string.Format(Resources.Messages.exception_Invalido, "Emissao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(emissorCheque, string.Format(Resources.Messages.exception_NaoPodeSerNulo, "EmissorCheque", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(empresaReferencia, string.Format(Resources.Messages.exception_NaoPodeSerNulo, "Empresa", GetType().Name));

            BancoReferencia = banco.IdSequencial;

            Agencia = agencia;
            Conta = conta;
            Numero = numero;
            Valor = valor;
            Emissao = emissao;
            PreDatado = preDatado;

            EmissorCheque = emissorCheque;
            Empresa = empresaReferencia;
            // Safe to read Id here only because the null check on empresaReferencia has already
            // run.
            EmpresaReferencia = empresaReferencia.Id;
            PessoaReferencia = pessoaReferencia;

            ParcelasReferencia = parcelasReferencia;

            Observacao = observacao;

            // With a null pessoaReferencia the null-conditional passes null instead of throwing.
            // Split() with no arguments breaks on whitespace, so "Ana Maria" becomes two separate
            // search terms.
            AdicionarInformacaoPesquisa(pessoaReferencia?.Nome.Split());
            AdicionarInformacaoPesquisa(pessoaReferencia?.Documento);
            AdicionarInformacaoPesquisa(numero);
            AdicionarInformacaoPesquisa(conta);
            AdicionarInformacaoPesquisa(agencia);

            AdicionarInformacaoPesquisa(emissorCheque.Nome.Split());
            AdicionarInformacaoPesquisa(emissorCheque.Documento);

            // Every cheque built through this constructor starts with exactly one history entry.
            AdicionarHistoricoCheque(new HistoricoChequeIncluido(nomeUsuario));
        }

        /// <summary>
        /// Leaves every property at its default, with no validation and no history entry.
        /// </summary>
        public Cheque()
        {
        }

        #endregion Construtores

        #region Metodos Publicos

        /// <summary>
        /// Método que atualiza o cheque com os dados do cheque informado, atualizando também
        /// o historico, situação do cheque e etc
        /// </summary>
        /// <param name="nomeUsuario"></param>
        /// <param name="chequeBase"></param>
        public virtual Cheque Atualizar(string nomeUsuario, Cheque chequeBase)
        {
            // chequeBase's situation is copied unless it is Depositado or Emitido and this cheque
            // has a PreDatado date. Then it becomes Pendente. Example: chequeBase Emitido with
            // PreDatado set gives Pendente. With PreDatado at MinValue it stays Emitido.
            // chequeBase Compensado always stays Compensado. PreDatado is read from this instance,
            // not from chequeBase.
            Situacao = ((chequeBase.Situacao != SituacaoCheque.Depositado && chequeBase.Situacao != SituacaoCheque.Emitido) || PreDatado.Equals(DateTime.MinValue)) ?
                                chequeBase.Situacao : SituacaoCheque.Pendente;

            Devolucao = chequeBase.Devolucao;
            Compensacao = chequeBase.Compensacao;
            // History is replaced by chequeBase's list before the edit entry is appended. Entries
            // held only by this instance are dropped.
            HistoricosCheque = chequeBase.HistoricosCheque;

            AdicionarHistoricoCheque(new HistoricoChequeEditado(nomeUsuario, chequeBase));

            return this;
        }

        /// <summary>
        /// Metodo que compensa o cheque
        /// </summary>
        /// <param name="dataCompensacao"></param>
        /// <param name="nomeUsuario"></param>
        /// <param name="observacao"></param>
        public virtual Cheque Compensar(DateTime dataCompensacao, string nomeUsuario, string observacao)
        {
            // The current situation is not checked, so any cheque, including a Devolvido one,
            // becomes Compensado.
            Situacao = SituacaoCheque.Compensado;

            Compensacao = dataCompensacao;
            AdicionarHistoricoCheque(new HistoricoChequeCompensado(dataCompensacao, nomeUsuario, observacao));

            return this;
        }

        /// <summary>
        /// Metodo que devolve o cheque
        /// </summary>
        /// <param name="dataDevolucao"></param>
        /// <param name="nomeUsuario"></param>
        /// <param name="observacao"></param>
        public virtual Cheque Devolver(DateTime dataDevolucao, string nomeUsuario, string observacao)
        {
            // Like Compensar, this sets Devolvido whatever the previous situation was, and leaves
            // Compensacao unchanged.
            Situacao = SituacaoCheque.Devolvido;

            Devolucao = dataDevolucao;

            AdicionarHistoricoCheque(new HistoricoChequeDevolvido(dataDevolucao, nomeUsuario, observacao));

            return this;
        }

        /// <summary>
        /// Metodo que desativa o cheque
        /// </summary>
        /// <param name="nomeUsuario"></param>
        /// <param name="observacao"></param>
        public virtual Cheque Desativar(string nomeUsuario, string observacao)
        {
            // The history entry is added before the base deactivation. Situacao is left unchanged.
            AdicionarHistoricoCheque(new HistoricoChequeDesativado(nomeUsuario, observacao));
            Desativar();

            return this;
        }

        /// <summary>
        /// Metodo que obtem os históricos do cheque
        /// </summary>
        public virtual IEnumerable<string> ObterHistoricos()
        {
            // Returns a lazily evaluated sequence with one text per history entry, in insertion
            // order. A null history yields an empty sequence.
            return HistoricosCheque.ToListEmptyWhenNull().Select(x => x.ObterHistorico());
        }

        #endregion Metodos Publicos

        #region Métodos Protegidos

        /// <summary>
        /// Metodo que adiciona um historico
        /// </summary>
        /// <param name="historicoCheque"></param>
        protected virtual void AdicionarHistoricoCheque(HistoricoCheque historicoCheque)
        {
            // A null history is treated as empty, so the first call still succeeds. The property
            // is reassigned to the list after the add.
            var historicos = HistoricosCheque.ToListEmptyWhenNull();

            historicos.Add(historicoCheque);
            HistoricosCheque = historicos;
        }

        /// <summary>
        /// Metodo que adiciona parcela quitada ao histórico do cheque
        /// </summary>
        /// <param name="nomeUsuario"></param>
        /// <param name="parcela"></param>
        public virtual Cheque AdicionarHistoricoParcelaQuitada(string nomeUsuario, Parcela parcela)
        {
            // Writes only a history entry. ParcelasReferencia is not touched, so the parcel must
            // be linked separately if needed.
            AdicionarHistoricoCheque(new HistoricoChequeParcelaQuitada(nomeUsuario, parcela));

            return this;
        }

        /// <summary>
        /// Metodo que adiciona uma Parcela ao cheque
        /// </summary>
        /// <param name="parcela"></param>
        public virtual Cheque AdicionarParcela(Parcela parcela)
        {
            // There is no duplicate check, so adding the same parcel twice stores its id twice.
            var parcelasReferencia = ParcelasReferencia.ToListEmptyWhenNull();

            parcelasReferencia.Add(parcela.Id);
            ParcelasReferencia = parcelasReferencia;

            return this;
        }

        /// <summary>
        /// Metodo que Adiciona uma parcela ao cheque e gera no historico do cheque o registro da quitação da parcela
        /// </summary>
        /// <param name="parcela"></param>
        public virtual Cheque AdicionarParcelaQuitada(Parcela parcela)
        {
            // Links the parcel as AdicionarParcela does, then logs the quitting with the parcel's
            // own NomeUsuario as the user.
            var parcelasReferencia = ParcelasReferencia.ToListEmptyWhenNull();

            parcelasReferencia.Add(parcela.Id);
            ParcelasReferencia = parcelasReferencia;

            AdicionarHistoricoParcelaQuitada(parcela.NomeUsuario, parcela);

            return this;
        }

        #endregion Métodos Protegidos
    }
}
