/*
 * Boolean setting for confirming new orders automatically; the one-argument constructor passes the
 * value and a description to Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class ConfirmarAutomaticamente : Boleano
    {
        public ConfirmarAutomaticamente(bool valor) : base(valor, "Confirmar novos pedidos automaticamente")
        {
        }
        
        /// <summary>
        /// Leaves the description to Boleano's parameterless constructor and sets the value to
        /// false.
        /// </summary>
        public ConfirmarAutomaticamente()
        {
            this.Valor = this.Valor = false; 
        }
    }   
}
