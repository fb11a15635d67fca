/*
 * Records one serial number for an item of a purchase note, keyed by Nota, Fornecedor, Item and an
 * int Codigo.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Seriais_Compra
    {
        public string Nota { get; set; }

        public DateTime Data_Emissao { get; set; }

        public string Fornecedor { get; set; }

        public int Item { get; set; }

        public int Codigo { get; set; }

        public string Serial { get; set; }
    }
}
