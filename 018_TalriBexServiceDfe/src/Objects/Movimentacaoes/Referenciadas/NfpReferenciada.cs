/*
 * Referenced producer note as an IReferenciado, built from the refNFP group inside an NFref. It
 * also takes the access key from the refNFe field of the same NFref.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Referenciadas
{
    public class NfpReferenciada : IReferenciado
    {
        public NfpReferenciada(NFref nfRef)
        {
            // refNFP is read without a null check, so if it is null the first access to it throws
            // NullReferenceException.
            var refNfp = nfRef.refNFP;

            // The note number is converted with ToString and stored as text.
            Numero = refNfp.nNF.ToString();
            Modelo = refNfp.mod;
            Serie = refNfp.serie;
            UfCodigoIbge = refNfp.cUF;
            Cpf = refNfp.CPF;
            Ie = refNfp.IE;
            AnoMesEmissao = refNfp.AAMM;
            ChaveAcesso = nfRef.refNFe;
        }

        public string Numero { get; private set; }

        public string Modelo { get; private set; }

        public string Serie { get; private set; }

        public int UfCodigoIbge { get; private set; }

        public string Cpf { get; private set; }

        public string Ie { get; private set; }

        public int AnoMesEmissao { get; private set; }

        public string ChaveAcesso { get; private set; }
    }
}
