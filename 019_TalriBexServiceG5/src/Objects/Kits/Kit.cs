/*
 * Holds a kit with its Ativo flag, Descricao and the KitItem rows it contains.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.Kits
{
    public class Kit
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public IEnumerable<KitItem> KitItens { get; set; }
    }
}
