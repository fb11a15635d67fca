/*
 * A receivable row whose Valor_Recebido setter also copies the amount into the inherited
 * Valor_Pago_Recebido, which PagarReceber reads as the settled amount.
 */
namespace TalriBex.ServiceAdmG4.Objects.Financeiro
{
    public class Receber : PagarReceberBase
    {
        private double _valorRecebido;

        public double Valor_Recebido
        {
            get { return _valorRecebido; }
            set
            {
                _valorRecebido = value;
                Valor_Pago_Recebido = _valorRecebido;
            }
        }
    }
}
