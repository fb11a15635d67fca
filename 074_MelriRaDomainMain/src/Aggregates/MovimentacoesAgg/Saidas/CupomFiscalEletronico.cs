/*
 * Represents an electronic fiscal receipt sale on top of DocumentoFiscal, holding payments, SAT
 * and access-key XML, the operator name, session number, mobile-order and ticket data. Efetivar
 * and each cancellation path first delegate to the base class and then raise a domain event, so
 * handlers see the already-updated state. SetarSituacaoCancelado records the user, authorization
 * and cancellation XML on this instance. Cancelar(Movimentacao) instead copies those from another
 * receipt and writes a history entry. ObterValorTroco derives the change due from the payment
 * lines.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic ;
using System.Linq;
using MelriRa.Domain.Core.Events ;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes ;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas ;
using MelriRa.Domain.Main.Events.MovimentacoesEv ;
using MelriRa.Infrastructure.Crosscutting ;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum ;
using MelriRa.Infrastructure.Crosscutting.Extension ;
using MelriRa.Infrastructure.Crosscutting.Helper ;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao ;
using MelriRa.Infrastructure.Crosscutting.Right ;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Validator;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class CupomFiscalEletronico: DocumentoFiscal, IMovimentacaoSaida, ITipoMovimento,
        IMovimentacaoPagamento, IMovimentacaoConvenio, IMovimentacaoPedidoMobile, IMovimentacaoComissaoSubsidiada, IMovimentacaoTicket
    {
        public virtual IEnumerable<ItemPagamento> Pagamentos { get; protected set; }
        public virtual int NumeroPdvScanntech { get; protected set; }
        public virtual String OperadoraPortalDrogaria { get; protected set; }
        public virtual String NumeroAutorizacaoPortalDrograria { get; protected set; }
        public virtual Boolean ComissaoSubsidiada { get; protected set; }
        public virtual String NumeroFabricacaoSat { get; protected set; }
        public virtual String ChaveAcesso { get; protected set; }
        public virtual String XmlTexto { get; protected set; }
        public virtual String NomeUsuario { get; protected set; }
        public virtual String XmlTextoCancelamento { get; protected set; }
        public virtual String NumeroSessao { get; protected set; }

        /// <summary>
        /// Read-only alias that exposes TotalOutrasDespesas as the surcharge total; it has no
        /// storage of its own.
        /// </summary>
        public virtual decimal TotalAcrescimo
        {
            get { return TotalOutrasDespesas; }
        }

        #region [ Q - 50613 ]
        //Utilizados para especificar o tipo do objecto Movimentacao no Construtor
        public override TipoMovimentacao Tipo
        {
            get { return TipoMovimentacao.CupomFiscalEletronico; }
        }
        #endregion

        public override void Efetivar(string nomeUsuario = null)
        {
            base.Efetivar(NomeUsuario);

            // Raised only after base.Efetivar returns, so subscribers observe the effective state.
            DomainEvent.Raise(new EfetivouCupomFiscalEletronicoEvent(this));
        }

        public virtual void SetarSituacaoCancelado(string nomeUsuario, Autorizacao autorizacao, string cfeCanceladoXmlTexto)    
        {
            NomeUsuario = nomeUsuario;

            // Builds a new list from the current authorizations with the new one appended,
            // replacing the collection rather than adding to the existing instance.
            Autorizacoes =
                new List<Autorizacao>((Autorizacoes).ToListEmptyWhenNull()) { autorizacao };

            Situacao = new Cancelado();

            XmlTextoCancelamento = cfeCanceladoXmlTexto;

            DomainEvent.Raise(new CancelouCupomFiscalEletronicoEvent(this));
        }

        public override void Cancelar(Movimentacao movimentacao)
        {
            base.Cancelar(movimentacao);

            // The argument must be a CupomFiscalEletronico: the as cast yields null for any other
            // type, and the next line dereferences the result.
            var cupomFiscalEletronico = movimentacao as CupomFiscalEletronico;

            Autorizacoes = cupomFiscalEletronico.Autorizacoes;

            // The observation names the user of the first authorization whose right code is 19.
            // For example, authorizations with codes 5 and 19 give "Autorizado por" followed by
            // the code-19 user's name. With no such code, the plain cancellation text is used.
            this.AdicionarHistorico(
                HistoricoFactory.Init()
                    .SetarNomeUsuario(cupomFiscalEletronico.NomeUsuario)
                    .SetarObservacao(Autorizacoes.Any(x => x.Direito.Codigo.Equals(19) ) ? 
                        string.Format("Cupom Fiscal Eletrônico cancelado. Autorizado por {0}", Autorizacoes.Where(x => x.Direito.Codigo.Equals(19)).FirstOrDefault().NomeUsuario) :
                        "Cupom Fiscal Eletrônico cancelado")
                    .SetarSituacaoMovimentacao((int)SituacaoMovimentacaoEnum.Cancelada)
                .Criar()
            );

            XmlTextoCancelamento = cupomFiscalEletronico.XmlTextoCancelamento;

            DomainEvent.Raise(new CancelouCupomFiscalEletronicoEvent(this));
        }

        /// <summary>
        /// This overload adds no history entry and sets no cancellation XML; it only delegates to
        /// the base and raises the cancellation event.
        /// </summary>
        public override void Cancelar(Autorizacao autorizacao=null)
        {
            base.Cancelar(autorizacao);

            DomainEvent.Raise(new CancelouCupomFiscalEletronicoEvent(this));
        }

        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            // An empty list means no further situation transitions are offered for this document
            // type.
            get { return Enumerable.Empty<SituacaoMovimentacao>(); }
        }

        /// <summary>
        /// Returns this instance typed as Movimentacao so calls can be chained.
        /// </summary>
        public virtual Movimentacao SetarNumeroSessao(String numeroSessao)
        {
            this.NumeroSessao = numeroSessao;

            return this;
        }


        #region [ Q - 74344 ]
        public virtual PessoaHistorico Convenio { get; protected set; }
        #endregion

        #region [ Q - 75785 ]
        public virtual DadosVeiculoMaquinaEquipamento DadosVeiculoMaquinaEquipamento { get; protected set; }
        #endregion

        #region [Q-80423]
        public virtual IEnumerable<String> Tickets { get; protected set; }
        #endregion

        #region [ Q - 95288 ]
        /// <summary>
        /// Change equals the sum of ValorDigitado minus the sum of Valor, and only when positive.
        /// For example, 50.00 entered against 42.30 applied gives 7.70, while 40.00 against 42.30
        /// gives zero. A null Pagamentos makes both sums zero.
        /// </summary>
        public virtual decimal ObterValorTroco()
        {
            var moedaCorrente = Pagamentos?.Sum(a => a.ValorDigitado) ?? decimal.Zero;

            var moedaPaga = Pagamentos?.Sum(x => x.Valor) ?? decimal.Zero;

            if (moedaCorrente > moedaPaga)
                return moedaCorrente - moedaPaga;

            return decimal.Zero;
        }
        #endregion

        #region [ Q - 95671 ]
        [IndexAttribute("IdPedidoMobile")]
        public virtual String IdPedidoMobile { get; protected set; }
        #endregion

        #region [ Q - 124274 ]
        /// <summary>
        /// True whenever IdPedidoMobile holds a non-empty value; null and "" both count as not
        /// mobile.
        /// </summary>
        public virtual bool IsVendaMobile
        {
            get { return  !string.IsNullOrEmpty(IdPedidoMobile); }
        }
        #endregion
    }
}

#pragma warning restore 1591
