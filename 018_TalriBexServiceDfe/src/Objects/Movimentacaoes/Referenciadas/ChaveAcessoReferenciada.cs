/*
 * Wraps a referenced note's access key as an IReferenciado, copying it from the refNFe field of
 * the reference group.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Referenciadas
{
    public class ChaveAcessoReferenciada : IReferenciado
    {
        public ChaveAcessoReferenciada(NFref nfRef)
        {
            ChaveAcesso = nfRef.refNFe;
        }

        public string ChaveAcesso { get; private set; }
    }
}
