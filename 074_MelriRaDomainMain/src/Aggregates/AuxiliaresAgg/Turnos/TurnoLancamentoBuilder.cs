/*
 * Collects the fields of a shift entry through chained setters, then builds one concrete
 * TurnoLancamento subtype in Criar, chosen by the runtime type of the origin object. Each subtype
 * takes only part of the collected fields, so values set for other kinds are ignored. Ativo,
 * Versao and Id are not declared here and come from the FactoryEntityBase side. Setters may be
 * called in any order, but the origin must be set before Criar or it throws.
 */
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos{
    public class TurnoLancamentoBuilder : FactoryEntityBase<TurnoLancamentoBuilder>{ 
        /// <summary>
        /// Any field not set before Criar keeps its default: false, zero, DateTime.MinValue, null
        /// or the default ObjectId.
        /// </summary>
        private bool Cancelado;
        private DateTime DataHora;
        private DateTime DataHoraQuitacao;
        private string Documento;
        private ObjectId EmpresaReferencia;
        private EspeciePagamento EspeciePagamento;
        private EspecieRecebimento EspecieRecebimento;
        private string Observacao;
        private int Ordem;
        private OrigemLancamentoTurno OrigemLancamento;
        private ObjectId OrigemReferencia;
        private bool Quitado;
        private TipoMovimentacao TipoMovimentacao;
        private ObjectId UsuarioReferencia;
        private decimal Valor;
        private decimal ValorQuitacao;
        private decimal ValorTaxa;
        private DateTime Vencimento;
        private bool AVista;

        /// <summary>
        /// Each setter only stores its argument and returns this, so calls can be chained and a
        /// later call overwrites an earlier one.
        /// </summary>
        public virtual TurnoLancamentoBuilder SetarEmpresaReferencia(ObjectId empresaReferencia){EmpresaReferencia = empresaReferencia;return this;} 
        public virtual TurnoLancamentoBuilder SetarUsuarioReferencia(ObjectId usuarioReferencia){UsuarioReferencia = usuarioReferencia;return this;} 
        public virtual TurnoLancamentoBuilder SetarOrigemReferencia(ObjectId origemReferencia){OrigemReferencia = origemReferencia;return this;} 
        public virtual TurnoLancamentoBuilder SetarDataHora(DateTime dataHora){DataHora = dataHora;return this;} 
        public virtual TurnoLancamentoBuilder SetarValor(decimal valor){Valor = valor;return this;} 
        public virtual TurnoLancamentoBuilder SetarEspecieRecebimento(EspecieRecebimento especieRecebimento){EspecieRecebimento = especieRecebimento;return this;} 
        public virtual TurnoLancamentoBuilder SetarOrigemLancamento(OrigemLancamentoTurno origem){OrigemLancamento = origem;return this;} 
        public virtual TurnoLancamentoBuilder SetarVencimento(DateTime vencimento){Vencimento = vencimento;return this;} 
        public virtual TurnoLancamentoBuilder SetarObservacao(string observacao){Observacao = observacao;return this;} 
        public virtual TurnoLancamentoBuilder SetarCancelado(bool cancelado){Cancelado = cancelado;return this;} 
        public virtual TurnoLancamentoBuilder SetarQuitado(bool quitado){Quitado = quitado;return this;} 
        public virtual TurnoLancamentoBuilder SetarAVista(bool aVista){AVista = aVista;return this;} 
        public virtual TurnoLancamentoBuilder SetarDocumento(string documento){Documento = documento;return this;} 
        public virtual TurnoLancamentoBuilder SetarOrdem(int ordem){Ordem = ordem;return this;} 
        public virtual TurnoLancamentoBuilder SetarEspeciePagamento(EspeciePagamento especiePagamento){EspeciePagamento = especiePagamento;return this;} 
        public virtual TurnoLancamentoBuilder SetarValorQuitacao(decimal valorQuitacao){ValorQuitacao = valorQuitacao;return this;} 
        public virtual TurnoLancamentoBuilder SetarValorTaxa(decimal valorTaxa){ValorTaxa = valorTaxa;return this;} 
        public virtual TurnoLancamentoBuilder SetarDataHoraQuitacao(DateTime dataHoraQuitacao){DataHoraQuitacao = dataHoraQuitacao;return this;} 
        public virtual TurnoLancamentoBuilder SetarTipoMovimentacao(TipoMovimentacao tipoMovimentacao){TipoMovimentacao = tipoMovimentacao;return this;} 
        /// <summary>
        /// The TryParse result is ignored, so whatever value it writes to the out variable is
        /// stored, whether or not the string parsed.
        /// </summary>
        public virtual TurnoLancamentoBuilder SetarOrigemReferencia(string origemReferencia) {ObjectId.TryParse(origemReferencia, out var objectId); OrigemReferencia = objectId; return this;}
 
        /// <summary>
        /// Sangria and Suprimento entries take the receipt kind but no document, order or due date.
        /// Financial entries take document, order and due date. Movimentacao entries take the
        /// movement type.
        /// </summary>
        public virtual TurnoLancamento Criar() { 
            // Type patterns never match null, so an unset origin reaches the default branch and
            // throws.
            switch (OrigemLancamento){ 
                case OrigemLancamentoSangria _: return new TurnoSangria(OrigemLancamento, EmpresaReferencia, UsuarioReferencia, OrigemReferencia, DataHora, Valor, Observacao, EspecieRecebimento, Cancelado, Ativo, Versao, Id); 
                case OrigemLancamentoSuprimento _: return new TurnoSuprimento(OrigemLancamento, EmpresaReferencia, UsuarioReferencia, OrigemReferencia, DataHora, Valor, Observacao, EspecieRecebimento, Cancelado, Ativo, Versao, Id); 
                // Payment and receipt origins share the next branch through the empty case label.
                case OrigemLancamentoPagamento _: 
                // When Quitado is true, the settled variant also gets the receipt kind, the
                // settlement value, time and fee, and the AVista flag. Otherwise TurnoFinanceiro
                // gets only the payment kind, and any settlement data that was set is dropped.
                case OrigemLancamentoRecebimento _: if (Quitado) return new TurnoFinanceiroQuitado(OrigemLancamento, EmpresaReferencia, UsuarioReferencia, OrigemReferencia, Documento, Ordem, DataHora, Valor, Observacao, EspeciePagamento, EspecieRecebimento, Cancelado, Vencimento, ValorQuitacao, DataHoraQuitacao, AVista, ValorTaxa, Ativo, Versao, Id); return new TurnoFinanceiro(OrigemLancamento, EmpresaReferencia, UsuarioReferencia, OrigemReferencia, Documento, Ordem, DataHora, Valor, Observacao, EspeciePagamento, Cancelado, Vencimento, Ativo, Versao, Id); 
                // This is the only branch that passes TipoMovimentacao, and it gets no payment or
                // receipt kind.
                case OrigemLancamentoMovimentacao _: return new TurnoMovimentacao(OrigemLancamento, EmpresaReferencia, UsuarioReferencia, OrigemReferencia, Documento, DataHora, Valor, Observacao, Cancelado, TipoMovimentacao, Ativo, Versao, Id); 
                // Any origin subtype not listed above, or a null origin, ends here.
                default: throw new NotImplementedException(); 
            } 
        } 
    } 
}
