/*
 * Names a P7 inventory file INVENTARIO_ plus DataInventario as AaaaMmDd plus .txt, ignoring
 * assignments to Nome; InventarioModeloAlterdataContabil here holds the P7 header.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.ModeloP7
{
    public class ArquivoP7
        : InventarioDefault
    {
        public virtual DateTime DataInventario { get; set; }

        public override string Nome
        {
            get { return "INVENTARIO_" + HelperDate.FormatarData(DataInventario, Enum.FormatoData.AaaaMmDd) + ".txt"; }
            set { }
        }

        public virtual InventarioModeloP7 InventarioModeloAlterdataContabil { get; set; }
    }
}
