/*
 * Holds a transaction's PDV number, situation, amount, payment item, payment type and self-service
 * flag, on top of the EntityBaseDto fields. Each reference member starts as a new instance, so a
 * fresh object yields no null on read. TransacaoMobileDtoNull overrides every getter, including
 * EntityBaseDto's Id, DataInclusao and ToText, with constants.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(TransacaoMobileDtoNull))]
    public class TransacaoMobileDto : EntityBaseDto
    {
        public virtual Int32 NumeroPdv { get; set; }

        private CodigoDescricaoDto _situacao = new CodigoDescricaoDto();

        public virtual CodigoDescricaoDto Situacao
        {
            get { return _situacao; }
            set { _situacao = value; }
        }

        public virtual decimal Valor { get; set; }

        /// <summary>
        /// Defaults to a plain ItemPagamentoMobileDto rather than a Null subclass, so an unpaid
        /// transaction still exposes a normal payment object.
        /// </summary>
        private ItemPagamentoMobileDto _pagamentoTransacao = new ItemPagamentoMobileDto();

        public virtual ItemPagamentoMobileDto PagamentoTransacao
        {
            get { return _pagamentoTransacao; }
            set { _pagamentoTransacao = value; }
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
    /// Setters stay inherited from the base, so assignments are stored but every getter here
    /// returns its fixed value.
    /// </summary>
    public class TransacaoMobileDtoNull : TransacaoMobileDto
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

        public override CodigoDescricaoDto Situacao
        {
            get
            {
                return new CodigoDescricaoDto();
            }
        }

        public override ItemPagamentoMobileDto PagamentoTransacao
        {
            get
            {
                // A new ItemPagamentoMobileDto is built on each read, so changes made to the
                // returned object are lost on the next read.
                return new ItemPagamentoMobileDto();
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

        public override string Id
        {
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// DateTime.MinValue stands for "no inclusion date", matching Id and ToText returning empty
        /// text.
        /// </summary>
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
