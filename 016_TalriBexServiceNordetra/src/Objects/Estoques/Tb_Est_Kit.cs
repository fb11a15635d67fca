/*
 * Kit header row with a status and a collection of kit item rows.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Tb_Est_Kit
    {
        public int Id_Kit { get; set; }
        public string Descricao { get; set; }
        public string Status { get; set; }
        public IEnumerable<Tb_Est_Kit_Item> Itens { get; set; }
    }
}
