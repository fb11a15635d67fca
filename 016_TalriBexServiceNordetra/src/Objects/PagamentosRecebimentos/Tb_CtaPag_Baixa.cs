/*
 * Settlement of a payable. The date and time arrive as loose objects and are combined on demand
 * into one DateTime.
 */
using System;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class Tb_CtaPag_Baixa
    {
        public int Id_Baixa { get; set; }
        public int Id_CtaPag { get; set; }
        public object Dt_Baixa { get; set; }
        public object Hr_Baixa { get; set; }
        public DateTime Data_Hora_Baixa
        {
            // Formats Dt_Baixa with the given date pattern and appends Hr_Baixa after a space. It
            // then parses the text with the ToDateTime helper and recomputes the value on every
            // read.
            get => $"{Dt_Baixa:dd-MM-yyy} {Hr_Baixa}".ToDateTime();
        }
        public double Vlr_Pago { get; set; }
    }
}
