/*
 * Integer setting whose Inteiro base receives the value and a fixed label. The label gives the
 * unit as minutes and names prices as well as quantities.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class IntervaloSincronizarQuantidadesAutomaticamente : Inteiro
    {
        public IntervaloSincronizarQuantidadesAutomaticamente(int valor) : base(valor, "Intervalo para sincronizar quantidades e preços automaticamente (minutos)") { }

        public IntervaloSincronizarQuantidadesAutomaticamente() : base() { }
    }
}
