/*
 * A payable row whose Valor_Pago setter also copies the amount into the inherited
 * Valor_Pago_Recebido, which PagarReceber reads as the settled amount.
 */
namespace TalriBex.ServiceAdmG4.Objects.Financeiro
{
    public class Pagar : PagarReceberBase
    {
        private double _valorPago;

        public double Valor_Pago
        {
            get { return _valorPago; }
            set
            {
                _valorPago = value;
                Valor_Pago_Recebido = _valorPago;
            }
        }
    }
}
