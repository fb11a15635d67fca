using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// Cliente prints receipts on the fiscal printer (ECF); Estabelecimento and SpoolWindows on a
    /// non-fiscal printer.
    /// </summary>
    public class TefImpressaoFactory : IImpressaoFactory
    {
        public ITef CriarImpressao(Tef owner)
        {
            return CriarImpressao(owner, TefTipo.Impressao.Cliente);
        }

        public ITef CriarImpressao(Tef owner, TefTipo.Impressao impressao)
        {
            return impressao == TefTipo.Impressao.Cliente
                ? (ITef)new TefEcf(owner)
                : new TefImpressoraNaoFiscal(owner);
        }
    }
}
