/*
 * Holds one on/off setting on the Boleano base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class UtilizarPrePagoComoDescontoHospedagem : Boleano
    {
        /// <summary>
        /// The flag goes to the base with fixed text about using prepayment as a discount on the
        /// service.
        /// </summary>
        public UtilizarPrePagoComoDescontoHospedagem(bool valor)
            : base(valor, "Utilizar pré-pagamento como desconto no serviço")
        {
        }

        public UtilizarPrePagoComoDescontoHospedagem()
            : base()
        {
        }
    }
}
