/*
 * Wraps the automatic quantity synchronization flag as a Boleano setting, passing its display
 * label to the base along with the value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class SincronizarQuantidadesAutomaticamente : Boleano
    {
        public SincronizarQuantidadesAutomaticamente(bool valor) : base(valor, "Sincronizar quantidades automaticamente")
        {
        }

        /// <summary>
        /// Counts as valid only when the flag is true, so a setting of false reads as invalid.
        /// </summary>
        public virtual bool Valido
        {
            get { return Valor; }
        }

        public SincronizarQuantidadesAutomaticamente()
        {

        }

    }
}
