/*
 * Inputs section with no members, so it serializes as an empty insumos element.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class Insumos
    {
        public Insumos()
        {
        }
    }
}
