/*
 * Declares the operations of a display reached through a Porta setting: opening, closing,
 * initializing and reinitializing the connection; loading and placing images; drawing a sized,
 * positioned QR code and colored text; listing purchased items; laying out payment totals and
 * methods; and reading the firmware version and connection state.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces
{
    public interface IDisplayFactory
    {
        String Porta { get; set; }
        void AbreConexaoDisplay();
        void DesconectarDisplay();
        void InicializaDisplay();
        void ReinicializaDisplay();
        void CarregaImagemDisplay(String nomeArquivo, String caminhoArquivo, Int32 largura, Int32 altura);
        void ApresentaImagemDisplay(String nomeArquivo, Int32 x, Int32 y,Int32 tipoApresentacao);
        void ApresentaQrCode(String qrCode, Int32 tamanho, Int32 posicaoHorizontal, Int32 posicaoVertical);
        void ApresentaTextoColorido(String texto, Int32 fonte, Int32 tamanho, Int32 posicaoHorizontal, Int32 posicaoVertical, String hexaCor);
        void ApresentaListaCompras(String descricao, String valor);
        void InicializaLayoutPagamento(String subTotal, String desconto, String totalPagar);
        void AdicionaFormaPagamento(Int32 tipoPagamento, String valor);
        Int32 ObtemVersaoFirmware();
        Boolean ObtemConexao();
    }
}
