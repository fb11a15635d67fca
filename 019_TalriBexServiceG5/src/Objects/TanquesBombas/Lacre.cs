/*
 * Seal event on a pump: the date, the seal number and an AplicacaoRemocao kind, linked to the pump
 * by BombaId.
 */
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.ServiceG5.Objects.TanquesBombas
{
    public class Lacre
    {
        public int Id { get; set; }

        public DateTime DataLacre { get; set; }

        public string NumeroLacre { get; set; }

        public AplicacaoRemocao AplicacaoRemocao { get; set; }

        public int BombaId { get; set; }
    }
}
