/*
 * Models a card payment on a mobile order as a set of card transactions whose sum is the payment
 * amount. Instances come from Criar and then ComTransacoesCartao, which returns a new object
 * holding the same transaction sequence. That sequence feeds CriarItemPagamento, which builds a
 * payment item carrying TEF transaction details, and CriarPgtoDto, which turns each transaction
 * into a fiscal coupon payment entry.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas; 
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoPagamentoCartao : IPedidoPagamentoMobile
    {
        #region Construtores
        private PedidoPagamentoCartao()
        {
            IoC.ComponentsAutowire(this);
        }

        private PedidoPagamentoCartao(IEnumerable<PedidoTransacaoCartao> transacoescartao)
        {
            this.TransacoesCartao = transacoescartao;
        }
        #endregion

        #region Propriedades
        public virtual decimal Valor
        {
            // Recomputed on every read: transactions of 30.00 and 20.50 give 50.50, and an empty
            // sequence gives 0.
            get { return TransacoesCartao.Sum(x => x.Valor); }
        }

        public virtual IEnumerable<PedidoTransacaoCartao> TransacoesCartao { get; set; }
        #endregion

        #region APIS
        protected virtual PedidoPagamentoCartao Build()
        {
            // The constructor used here, unlike the parameterless one, does not call
            // IoC.ComponentsAutowire.
            return new PedidoPagamentoCartao(TransacoesCartao);
        }

        public static PedidoPagamentoCartao Criar()
        {
            return new PedidoPagamentoCartao();
        }

        public virtual PedidoPagamentoCartao ComTransacoesCartao(IEnumerable<PedidoTransacaoCartao> transacoescartao)
        {
            TransacoesCartao = transacoescartao;
            return Build();
        }

        public virtual ItemPagamento CriarItemPagamento(decimal totalPedido, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            // The summed Valor fills both the value and the typed value. Each transaction's Criar
            // result is cast to InformacaoTransacaoTef, so any other runtime type throws
            // InvalidCastException.
            return FluentFactory<ItemPagamentoFactory>.Init().SetarEspeciePagamento(2).SetarValor(Valor).SetarValorDigitado(Valor)
                .SetarInformacoesTransacoesTef(TransacoesCartao.Select(x=> (InformacaoTransacaoTef) x.Criar(pessoaRepositoryRead)).ToList()).Criar();
        }

        public virtual IEnumerable<MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.PgtoDto> CriarPgtoDto()
        {
            return TransacoesCartao.Select(i => new MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.PgtoDto()
            {
                Codigo = i.Debito ? 4 : 3,
                Valor = i.Valor,
            });
        }
        #endregion

    }
}
