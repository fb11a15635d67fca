/*
 * Holds one add-on's description and its price as Moeda.
 */
using System;

namespace CardapioService.Models
{
    public class AdicionalModel
    {
        public String Descricao { get; set; }
        public Moeda Preco { get; set; }
    }
}
