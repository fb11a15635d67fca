/*
 * Names an inventory output file INVENTARIO_ plus DataInventario formatted by HelperDate as
 * AaaaMmDd plus .txt; Nome ignores assignments, and the header record hangs off
 * InventarioModeloAlterdataContabil.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.AlterdataContabil 
{
    public class ArquivoAlterdataContabil
        : InventarioDefault
    {
        public virtual DateTime DataInventario { get; set; }

        public override string Nome
        {
            get { return "INVENTARIO_" + HelperDate.FormatarData(DataInventario, Enum.FormatoData.AaaaMmDd) + ".txt"; }
            set { }
        }

        public virtual InventarioModeloAlterdataContabil InventarioModeloAlterdataContabil { get; set; }
    }
}
