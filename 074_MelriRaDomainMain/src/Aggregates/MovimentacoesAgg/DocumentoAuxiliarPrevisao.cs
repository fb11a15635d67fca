/*
 * Extends the auxiliary document with a forecast date and a fiscal-printer flag, and works out the
 * status it reports from the stored status and today's date. The stored status is reported
 * unchanged except when it is exactly Aguardando and the forecast date is before today; then a new
 * Atrasado is reported instead. Updates are refused once the status is Aprovado. Printing adds a
 * history entry without changing the status. A move to pending happens only when the given history
 * carries an IPendente status.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg {
    public abstract class DocumentoAuxiliarPrevisao : DocumentoAuxiliar, ITornarPendente {
        /// <summary>
        /// Stored status. The Situacao getter may report a different one, so read this field only
        /// through the property when the late check matters.
        /// </summary>
        private SituacaoMovimentacao situacao;
        private DateTime _DataHoraPrevisao;
        private DateTime _DataHoraImpressoEcf;
        private Boolean _ImpressoEcf;
        protected DocumentoAuxiliarPrevisao(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoAuxiliar> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas,
            string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, DateTime dataHoraPrevisao, IEnumerable<Autorizacao> autorizacoes, string observacaoDocumentoImportado, bool importouXml, bool ativo, TimeSpan versao, MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete,
            totalSeguro, observacao, autorizacoes, observacaoDocumentoImportado, importouXml, ativo, versao, id) {
            DataHoraPrevisao = dataHoraPrevisao;
        }

        /// <summary>
        /// Leaves every field at its default. DataHoraPrevisao is DateTime.MinValue, so an
        /// Aguardando status set later reads as Atrasado.
        /// </summary>
        public DocumentoAuxiliarPrevisao() {
        }

        public virtual DateTime DataHoraPrevisao {
            get { return _DataHoraPrevisao; }
            protected set { _DataHoraPrevisao = value; }
        }

        public virtual DateTime DataHoraImpressoEcf {
            get { return _DataHoraImpressoEcf; }
            protected set { _DataHoraImpressoEcf = value; }
        }

        public virtual Boolean ImpressoEcf {
            get { return _ImpressoEcf; }
            protected set { _ImpressoEcf = value; }
        }

        public override SituacaoMovimentacao Situacao {
            get {
                if (HelperObject.IsExactlyObject<Aguardando>(this.situacao)) {
                    // Compares dates only, so a forecast at any hour yesterday counts as late and
                    // one at any hour today does not. The Atrasado is never stored: the field
                    // keeps Aguardando.
                    if (this.DataHoraPrevisao.Date < DateTime.Today) {
                        return new Atrasado();
                    }
                }
                return this.situacao;
            }
            protected set {
                this.situacao = value;
            }
        }
        
        public override Movimentacao Atualizar(Movimentacao movimentacao, string nomeUsuario) {
            // Checks the reported status, so Aguardando and Atrasado documents can still be
            // updated.
            AssertionConcern.AssertArgumentFalse(this.Situacao.Is<Aprovado>(), String.Format("{0} {1} não pode ser atualizada.", this.GetType().Name, this.Situacao.Descricao.ToLower()));
            return base.Atualizar(movimentacao, nomeUsuario);
        }

        public virtual void SetarImpressoEcf(string nomeUsuario) {
            // The entry records the reported status, which may be Atrasado even though the stored
            // status is Aguardando.
            var historico = FluentFactory<HistoricoFactory>.Init().SetarNomeUsuario(nomeUsuario).SetarObservacao("Impresso no ECF").SetarSituacaoMovimentacao(this.Situacao).Criar();
            this.AdicionarHistoricoSemAlterarSituacao(historico);
            // Uses local time.
            this.DataHoraImpressoEcf = DateTime.Now;
            this.ImpressoEcf = true;
        }

        public virtual void TornarPendente(Historico historico) {            
            // Any other status is ignored and no history is added.
            if (!historico.SituacaoMovimentacao.Is<IPendente>()) {
                return;
            }            
            this.AdicionarHistorico((SituacaoMovimentacao)historico.SituacaoMovimentacao, (String)historico.NomeUsuario, (String)historico.Observacao);            
        }

        /// <summary>
        /// Does nothing here; subclasses may override.
        /// </summary>
        public virtual void RemoverDocumentosFiscaisServicoReferencia() {
        }

        public virtual void RemoverDocumentoFiscalProdutoReferencia() {
        }

        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario) {
            // Adds the forecast date to the base factory's settings.
            return base.IniciarFactory(nomeUsuario).SetarDataHoraPrevisao(this.DataHoraPrevisao);
        }
    }
}
