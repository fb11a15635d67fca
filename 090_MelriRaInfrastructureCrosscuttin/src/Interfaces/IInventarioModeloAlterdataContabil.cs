/*
 * Contract for the AlterdataContabil header record; as an IRegistro it can be archived, and
 * AdicionarItem appends to Itens.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.Interfaces
{
    public interface IInventarioModeloAlterdataContabil : IRegistro
    {
        int CodigoClienteNoSistemaDoContador { get; set; }
        System.DateTime AnoInventario { get; set; }

        List<IItensInventarioModeloAlterdataContabil> Itens { get; set; }

        void AdicionarItem(IItensInventarioModeloAlterdataContabil item);
    }
}
