/*
 * Referenced fiscal coupon as an IReferenciado. It copies the model, ECF number and COO number
 * from the refECF group given to the constructor, with no checks.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Referenciadas
{
    public class CupomFiscalReferenciado : IReferenciado
    {
        public CupomFiscalReferenciado(refECF refEcf)
        {
            Modelo = refEcf.mod;
            NumeroEcf = refEcf.nECF;
            NumeroCoo = refEcf.nCOO;
        }

        public string Modelo { get; private set; }

        public int NumeroEcf { get; private set; }

        public int NumeroCoo { get; private set; }
    }
}
