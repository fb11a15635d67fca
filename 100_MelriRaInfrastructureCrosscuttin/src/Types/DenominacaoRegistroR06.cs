/*
 * Lists the nine document kinds an R06 record can name, numbered 0 to 8. Each one is paired
 * through its Descricao attribute with a two-letter code, from CM for ConferenciaMesa to RZ for
 * ReducaoZ.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum DenominacaoRegistroR06
    {
        [Descricao("CM")]
        ConferenciaMesa = 0,
        [Descricao("RV")]
        RegistroVenda = 1,
        [Descricao("CC")]
        ComprovanteCreditoDebito = 2,
        [Descricao("CN")]
        ComprovanteNaoFiscal = 3,
        [Descricao("NC")]
        ComprovanteNaoFiscalCancelamento = 4,
        [Descricao("RG")]
        RelatorioGerencial = 5,
        [Descricao("LX")]
        LeituraX = 6,
        [Descricao("MF")]
        LeituraMemoriaFiscal = 7,
        [Descricao("RZ")]
        ReducaoZ = 8,
    }
}
