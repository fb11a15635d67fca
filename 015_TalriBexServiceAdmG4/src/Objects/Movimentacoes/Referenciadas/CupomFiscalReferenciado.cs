/*
 * A Referenciada holding an int NumeroCupomFiscal, set in the constructor and writable only from
 * inside the class.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas
{
    public class CupomFiscalReferenciado : Referenciada
    {
        public CupomFiscalReferenciado(int numeroCupomFiscal)
        {
            NumeroCupomFiscal = numeroCupomFiscal;
        }

        public int NumeroCupomFiscal { get; private set; }
    }
}
