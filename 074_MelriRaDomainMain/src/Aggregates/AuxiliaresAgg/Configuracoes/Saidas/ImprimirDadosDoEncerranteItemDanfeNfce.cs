/*
 * Boolean setting for printing closing-meter data on NFC-e items, built on Boleano with a fixed
 * description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirDadosDoEncerranteItemDanfeNfce : Boleano
    {
        public ImprimirDadosDoEncerranteItemDanfeNfce(bool valor) : base(valor, "Imprimir dados de encerrante no item - NFC-e") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public ImprimirDadosDoEncerranteItemDanfeNfce()
        {
        }
    }
}
