/*
 * Contract for a display device. It can start or restart the display, and it shows QR codes,
 * shopping-list lines, images, colored text and a payment layout. It also reads the firmware
 * version and connection state. Positions and sizes are integers, while money amounts and the hex
 * color are strings.
 */
using System;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IDisplayService
    {
        void InicializaDisplay();
        void ReinicializaDisplay();
        void ApresentaQrCode(string qrCode, int tamanho, int posHorizoltal, int posVertical);
        void ApresentaListaCompras(string descricao, string valor);
        void CarregaImagemDisplay(string nomeArquivo, string caminhoArquivo, int largura, int altura);
        void ApresentaImagemDisplay(string nomeArquivo, int x, int y, int tipoApresentacao);
        void ApresentaTextoColorido(string texto, int fonte, int tamanho, int posicaoHorizontal, int posicaoVertical,
            string hexaCor);
        void InicializaLayoutPagamento(string subTotal, string desconto, string totalPagar);
        void AdicionaFormaPagamento(int tipoPagamento, string valor);
        int ObtemVersaoFirmware();
        Boolean ObtemConexao();
        void ApresentarImagemPadrao();
    }
}
