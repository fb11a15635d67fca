/*
 * Represents a POS card payment on a mobile order, held as a sequence of POS card transactions
 * whose total is the payment value. Criar yields an autowired empty instance, and
 * ComTransacoesCartao stores the sequence and returns a fresh copy built from it. The transactions
 * then drive CriarItemPagamento, which builds a payment item with POS transaction details, and
 * CriarPgtoDto.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoPagamentoCartaoPos : IPedidoPagamentoMobile
    {
        #region Construtores
        public PedidoPagamentoCartaoPos()
        {
            IoC.ComponentsAutowire(this);
        }

        public PedidoPagamentoCartaoPos(IEnumerable<PedidoTransacaoCartaoPos> transacoescartao)
        {
            this.TransacoesCartao = transacoescartao;
        }
        #endregion

        #region Propriedades
        public virtual decimal Valor
        {
            get { return TransacoesCartao.Sum(x => x.Valor); }
        }

        public virtual IEnumerable<PedidoTransacaoCartaoPos> TransacoesCartao { get; set; }
        #endregion

        #region APIS
        protected virtual PedidoPagamentoCartaoPos Build()
        {
            return new PedidoPagamentoCartaoPos(TransacoesCartao);
        }

        public static PedidoPagamentoCartaoPos Criar()
        {
            return new PedidoPagamentoCartaoPos();
        }

        public virtual PedidoPagamentoCartaoPos ComTransacoesCartao(IEnumerable<PedidoTransacaoCartaoPos> transacoescartao)
        {
            // The sequence is also assigned on this instance, so the caller's original object
            // holds it after the call.
            TransacoesCartao = transacoescartao;
            return Build();
        }

        public virtual ItemPagamento CriarItemPagamento(decimal totalPedido, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            // ToList enumerates the transactions once here and casts each Criar result to
            // InformacaoTransacaoPos.
            return FluentFactory<ItemPagamentoFactory>.Init().SetarEspeciePagamento(7).SetarValor(Valor).SetarValorDigitado(Valor)
                .SetarInformacoesTransacoesPos(TransacoesCartao.Select(x => (InformacaoTransacaoPos)x.Criar(pessoaRepositoryRead)).ToList()).Criar();
        }

        public virtual IEnumerable<MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.PgtoDto> CriarPgtoDto()
        {
            // The projection is deferred. Debit transactions map to code 4 and all others to 3,
            // and each enumeration rebuilds the DTOs.
            return TransacoesCartao.Select(i => new MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.PgtoDto()
            {
                Codigo = i.Debito ? 4 : 3,
                Valor = i.Valor,
            });
        }
        #endregion

    }
}
