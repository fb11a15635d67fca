/*
 * The mobile form of a table account credit. Date and time travel as a string and the receipt kind
 * as an integer code instead of an object, and there is no card transaction slot. The other
 * payment slots default to their Null instances, as in MesaContaCreditoDto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class MesaContaCreditoMobileDto : EntityBaseDto
    {
        public string DataHora { get; set; } = string.Empty;

        public long NumeroMesaConta { get; set; }

        public decimal Valor { get; set; }

        public int EspecieRecebimentoCodigo { get; set; }

        public PagamentoTransacaoDto PagamentoTransacaoTerminalPos { get; set; } = new PagamentoTransacaoDtoNull();

        public RedePosDto PagamentoTransacaoCartaoPos { get; set; } = new RedePosDtoNull();

        public InformacaoTransacaoCarteiraDigitalDto PagamentoTransacaoCarteiraDigital { get; set; } = new InformacaoTransacaoCarteiraDigitalDtoNull();

        public InformacaoTransacaoCarteiraDigitalDto PagamentoTransacaoCarteiraDigitalShipay { get; set; } = new InformacaoTransacaoCarteiraDigitalDtoNull();
    }
}
