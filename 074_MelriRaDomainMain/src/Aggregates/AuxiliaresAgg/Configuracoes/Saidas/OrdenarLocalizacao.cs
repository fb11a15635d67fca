/*
 * Boolean setting for ordering items by location, when they have one, in quotes, DAV and DAV-OS;
 * the flag and its label go to Boleano.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class OrdenarLocalizacao : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano
    {
        public OrdenarLocalizacao(bool valor) : base(valor, "Ordenar por localização quando existente no item (Orçamento, DAV e DAV-OS)")
        {
        }

        public OrdenarLocalizacao()
        {
        }
    }
}
