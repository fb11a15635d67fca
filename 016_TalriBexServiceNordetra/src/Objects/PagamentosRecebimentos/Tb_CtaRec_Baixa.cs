/*
 * Settlement of a receivable. Beyond the combined date, its Id_CtaPla is what PagarReceber uses to
 * find the chart-of-accounts entry through IdOriginal.
 */
using System;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class Tb_CtaRec_Baixa
    {
        public int Id_Baixa { get; set; }
        public int Id_CtaRec { get; set; }
        public object Dt_Baixa { get; set; }
        public object Hr_Baixa { get; set; }
        public DateTime Data_Hora_Baixa
        {
            // Rebuilt on each read from the formatted date plus the raw time, then parsed by the
            // ToDateTime helper.
            get => $"{Dt_Baixa:dd-MM-yyy} {Hr_Baixa}".ToDateTime();
        }
        public double Vlr_Receb { get; set; }
        public int Id_CtaPla { get; set; }
    }
}
