/*
 * Defines a Boolean setting for asking for a seller or technician when an item is entered; the
 * valued constructor forwards the flag and label to Boleano.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SolicitarVendedorOuTecnicoAoLancarItem : Boleano
    {
        public SolicitarVendedorOuTecnicoAoLancarItem(Boolean valor)
            : base(valor, "Solicitar vendedor/técnico ao lançar o item na movimentação")
        {
        }

        /// <summary>
        /// The parameterless constructor enables the flag, while the factory default it records is
        /// false.
        /// </summary>
        public SolicitarVendedorOuTecnicoAoLancarItem()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
