/*
 * Holds a transaction's PDV number, situation, amount, payment, history, receipt lines, payment
 * type and a self-service flag, on top of the EntityBaseDto fields. Object and collection members
 * default to empty or Null instances, and Historico is derived from Historicos rather than stored.
 * TransacaoDtoNull overrides every getter here and the Id, DataInclusao and ToText members of
 * EntityBaseDto with constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(TransacaoDtoNull))]
    public class TransacaoDto : EntityBaseDto
    {
        public virtual Int32 NumeroPdv { get; set; }
        private CodigoDescricaoDto _situacao = new CodigoDescricaoDto();
        public virtual CodigoDescricaoDto Situacao
        {
            get { return _situacao; }
            set { _situacao = value; }
        }
        public virtual decimal Valor { get; set; }
        private PagamentoTransacaoDto _pagamentoTransacao = new PagamentoTransacaoDtoNull();


        public virtual PagamentoTransacaoDto PagamentoTransacao
        {
            get { return _pagamentoTransacao; }
            set { _pagamentoTransacao = value; }
        }

        /// <summary>
        /// An empty sequence of HistoricoTransacaoDtoNull fits this field through IEnumerable
        /// covariance.
        /// </summary>
        private IEnumerable<HistoricoTransacaoDto> _historicos = Enumerable.Empty<HistoricoTransacaoDtoNull>();
        public virtual IEnumerable<HistoricoTransacaoDto> Historicos 
        {
            get { return _historicos;  }
            set { _historicos = value; }
        }
        /// <summary>
        /// LastOrDefault returns the last entry in enumeration order; with an empty Historicos it
        /// returns null, unlike TransacaoDtoNull, which returns a placeholder. Setting Historicos
        /// to null makes this getter throw ArgumentNullException.
        /// </summary>
        public virtual HistoricoTransacaoDto Historico { get => Historicos.LastOrDefault(); }

        private IEnumerable<string> _impressoComprovante = Enumerable.Empty<string>();

        public virtual IEnumerable<string> ImpressoComprovante
        {
            get { return this._impressoComprovante; }
            set { this._impressoComprovante = value; }
        }

        public virtual bool IsFromAutoatendimento { get; set; }
        private string _tipoPagamento = String.Empty;
        public virtual string TipoPagamento
        {
            get { return this._tipoPagamento; }
            set { this._tipoPagamento = value; }
        }
    }

    /// <summary>
    /// Setters remain inherited, so assigned values are stored in the base fields but never read
    /// back through these getters.
    /// </summary>
    public class TransacaoDtoNull : TransacaoDto
    {
        public override int NumeroPdv
        {
            get
            {
                return 0;
            }
        }
        public override decimal Valor
        {
            get
            {
                return 0;
            }
        }

        public override IEnumerable<HistoricoTransacaoDto> Historicos
        {
            get
            {
                // Always empty, so the base's LastOrDefault path would give null; the Historico
                // override below returns a HistoricoTransacaoDtoNull instead.
                return Enumerable.Empty<HistoricoTransacaoDtoNull>();
            }
        }
        public override HistoricoTransacaoDto Historico
        {
            get
            {
                return new HistoricoTransacaoDtoNull();
            }
        }

        public override CodigoDescricaoDto Situacao
        {
            get
            {
                return new CodigoDescricaoDto();
            }
        }

        public override PagamentoTransacaoDto PagamentoTransacao
        {
            get
            {
                return new PagamentoTransacaoDtoNull();
            }
        }

        public override IEnumerable<string> ImpressoComprovante
        {
            get
            {
                return Enumerable.Empty<string>();
            }
        }

        public override bool IsFromAutoatendimento
        {
            get
            {
                return false;
            }
        }

        public override string TipoPagamento
        {
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// These three override members of EntityBaseDto, returning empty text and
        /// DateTime.MinValue as the "no value" markers.
        /// </summary>
        public override string Id
        {
            get
            {
                return String.Empty;    
            }
        }
        public override DateTime DataInclusao
        {
            get
            {
                return DateTime.MinValue;
            }
        }
        public override string ToText
        {
            get
            {
                return String.Empty;
            }
        }
    }
}
