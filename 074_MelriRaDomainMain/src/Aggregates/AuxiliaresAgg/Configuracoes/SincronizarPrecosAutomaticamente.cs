/*
 * Boolean setting that hands its value and a fixed label to the Boleano base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class SincronizarPrecosAutomaticamente : Boleano
    {
        public SincronizarPrecosAutomaticamente(bool valor) : base(valor, "Sincronizar preços automaticamente") { }
        /// <summary>
        /// Mirrors the stored flag, so a setting that is switched off reports itself as not valid.
        /// </summary>
        public virtual bool Valido => Valor;

        public SincronizarPrecosAutomaticamente() : base() { }
    }
}
