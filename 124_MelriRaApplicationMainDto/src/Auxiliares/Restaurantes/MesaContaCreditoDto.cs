/*
 * Records one credit posted to a table account: the account number, amount, time and receipt kind.
 * It also has one slot per payment channel: POS terminal, card on POS, digital wallet, Shipay
 * digital wallet and card transaction. Each object property starts with its matching Null
 * instance, so it stays non-null until a caller assigns null.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class MesaContaCreditoDto : EntityBaseDto
    {
        public long NumeroMesaConta { get; set; }

        public decimal Valor { get; set; }

        public DateTime DataHora { get; set; } = DateTime.MinValue;

        public EspecieRecebimentoDto EspecieRecebimento { get; set; } = new EspecieRecebimentoDtoNull();

        public PagamentoTransacaoDto PagamentoTransacaoTerminalPos { get; set; } = new PagamentoTransacaoDtoNull();

        public RedePosDto PagamentoTransacaoCartaoPos { get; set; } = new RedePosDtoNull();

        public InformacaoTransacaoCarteiraDigitalDto PagamentoTransacaoCarteiraDigital { get; set; } = new InformacaoTransacaoCarteiraDigitalDtoNull();

        public InformacaoTransacaoCarteiraDigitalDto PagamentoTransacaoCarteiraDigitalShipay { get; set; } = new InformacaoTransacaoCarteiraDigitalDtoNull();

        public InformacaoTransacaoTefDto PagamentoTransacaoCartao { get; set; } = new InformacaoTransacaoTefDtoNull();
    }
}
