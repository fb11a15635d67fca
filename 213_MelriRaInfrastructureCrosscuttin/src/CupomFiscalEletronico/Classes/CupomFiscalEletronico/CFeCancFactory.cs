/*
 * Concrete cancellation builder: Criar creates a CFeCanc for the stored version and MFE flag,
 * fills Ide and sets ChCanc to the stored access key.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico

{
    public class CFeCancFactory : CFeCancBaseFactory<CFeCancFactory>, ICFeCancFactory<CFeCanc>
    {
        public CFeCanc Criar()
        {
            CFeCanc cfeCanc = new CFeCanc(VersaoLayoutXml, IsMfe);

            // Test mode swaps in the test CNPJ and test signature; IsAmbienteTeste is recomputed
            // on each of its two reads.
            if (IsAmbienteTeste)
            {
                cfeCanc.InfCfeCanc.Ide.CNPJ  = CnpjSoftwareHouseTeste;
            }
            cfeCanc.InfCfeCanc.Ide.signAC  = !IsAmbienteTeste ? AssinaturaAplicativoComercial : AssinaturaAplicativoComercialTeste;
            cfeCanc.InfCfeCanc.Ide.NumeroCaixa  = NumeroCaixa;

            cfeCanc.InfCfeCanc.ChCanc = ChaveAcesso;

            return cfeCanc;
        }
    }
}
