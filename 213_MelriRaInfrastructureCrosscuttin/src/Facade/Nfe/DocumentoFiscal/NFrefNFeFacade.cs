/*
 * Builds the NFref for a referenced NF-e key, placing it either in refNFe as given or, when marked
 * sigilosa, in refNFeSig.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class NFrefNFeFacade : INFrefItemFacade
    {
        private readonly string _chaveAcesso;
        private readonly bool _chaveAcessoSigilosa;

        public NFrefNFeFacade(string chaveAcesso, bool chaveAcessoSigilosa)
        {
            _chaveAcesso = chaveAcesso;
            _chaveAcessoSigilosa = chaveAcessoSigilosa;
        }

        public TNFref Obter<TNFref>() where TNFref : class
        {
            // Exactly one of the two fields is set and the other stays null. The sigilosa form
            // joins the CopiarTexto part with 0 and 35, a literal run of eight zeros, and the
            // CopiarTextoDaDireitaParaEsquerda part with 1.
            return new NFref
            {
                refNFe = _chaveAcessoSigilosa ? null : _chaveAcesso,
                refNFeSig = _chaveAcessoSigilosa ? $"{HelperString.CopiarTexto(_chaveAcesso, 0, 35)}00000000{ HelperString.CopiarTextoDaDireitaParaEsquerda(_chaveAcesso, 1)}" : null
            } as TNFref;
        }
    }
}
