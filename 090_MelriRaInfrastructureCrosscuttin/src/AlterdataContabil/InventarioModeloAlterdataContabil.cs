/*
 * Builds the type "1" header record of the AlterdataContabil inventory layout. It holds the client
 * code, the inventory year and the item records, and Layout turns the first two into one
 * fixed-width string.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Inventario.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Formatos = MelriRa.Infrastructure.Crosscutting.Inventario.Types.Formatos;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.AlterdataContabil 
{
    public class InventarioModeloAlterdataContabil : Registro, IInventarioModeloAlterdataContabil
    {
        public virtual int CodigoClienteNoSistemaDoContador { get; set; }
        public virtual System.DateTime AnoInventario { get; set; }

        public virtual List<IItensInventarioModeloAlterdataContabil> Itens { get; set; }

        /// <summary>
        /// Creates the list on first use, so items can be added to a fresh header without setting
        /// Itens first.
        /// </summary>
        public virtual void AdicionarItem(IItensInventarioModeloAlterdataContabil item)
        {
            if (Itens == null)
            {
                Itens = new List<IItensInventarioModeloAlterdataContabil>();
            }
            Itens.Add(item);
        }

        public override string REG
        {
            get { return "1"; }
        }

        /// <summary>
        /// Concatenates "1", "00", the client code space-filled to 3 characters, then "0101" and
        /// "3112", each followed by the year of AnoInventario.
        /// </summary>
        public override string Layout()
        {
            return REG + "00" + CodigoClienteNoSistemaDoContador.FormatarNumericoInventario(3)
                   + "0101" + HelperDate.FormatarData(AnoInventario, Enum.FormatoData.Ano)
                   + "3112" + HelperDate.FormatarData(AnoInventario, Enum.FormatoData.Ano);
        }
    }
}
