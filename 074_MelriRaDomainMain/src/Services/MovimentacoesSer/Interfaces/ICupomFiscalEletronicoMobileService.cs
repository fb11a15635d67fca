/*
 * Creates electronic coupon prints for mobile orders. It builds an Impressao from a PedidoMobile
 * for a cash-register number, renders a CFeDto for an emitter as a Base64 print, and returns the
 * print of an existing fiscal document by its id, each sized to a LarguraImpressoMobile width.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using PedidoMobile = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile.PedidoMobile;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    using Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
    using Infrastructure.Crosscutting.Dto.PedidosMobile;
    using Infrastructure.Crosscutting.Enum;

    public interface ICupomFiscalEletronicoMobileService
    {
        Impressao CriarCupomFiscalEletronico(Emitente empresa, string nomeUsuario, PedidoMobile pedidoMobile, int numeroCaixa, LarguraImpressoMobile larguraImpressoraEnum);
        string ObterImpressoBase64(CFeDto cfe, Emitente emitente, LarguraImpressoMobile larguraImpressora);
        Impressao ObterImpressoPorDocumentoFiscalId(Emitente empresa, string documentoFiscalId, LarguraImpressoMobile larguraImpressao);
    }
}
