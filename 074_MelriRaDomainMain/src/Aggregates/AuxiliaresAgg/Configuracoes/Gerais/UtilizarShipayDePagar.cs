/*
 * Boolean flag, off by default, that enables use through a payment platform. Unlike the
 * sales-sending flag, false here does not override validity.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class UtilizarShipayDePagar : Boleano
    {
        public UtilizarShipayDePagar(bool valor) : base(valor, "Utilizar pela plataforma DePagar") { }

        public UtilizarShipayDePagar() : base()
        {
            this.Valor = false;
        }
    }
}
