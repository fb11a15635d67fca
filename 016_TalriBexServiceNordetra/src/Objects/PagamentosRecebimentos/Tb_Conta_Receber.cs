/*
 * Source receivable row. As with payables, Documento and Ordem are overwritten during validation,
 * and Id_Cliente is matched to people by client id.
 */
using System;

namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class Tb_Conta_Receber
    {
        public int Id_CtaRec { get; set; }
        public string Documento { get; set; }
        public int Ordem { get; set; }
        public string Historico { get; set; }
        public DateTime Dt_Emissao { get; set; }
        public DateTime Dt_Vencto { get; set; }
        public double Vlr_CtaRec { get; set; }
        public int Id_Cliente { get; set; }
        public Tb_CtaRec_Baixa Baixa { get; set; }
    }
}
