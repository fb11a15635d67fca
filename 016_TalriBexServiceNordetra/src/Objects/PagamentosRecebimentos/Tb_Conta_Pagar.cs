/*
 * Source payable row. PagarReceberLista overwrites Documento and Ordem when it normalizes and
 * numbers instalments.
 */
using System;

namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class Tb_Conta_Pagar
    {
        public int Id_CtaPag { get; set; }
        public string Documento { get; set; }
        public int Ordem { get; set; }
        public string Historico { get; set; }
        public DateTime Dt_Emissao { get; set; }
        public DateTime Dt_Vencto { get; set; }
        public double Vlr_CtaPag { get; set; }
        public int Id_Fornec { get; set; }
        public Tb_CtaPag_Baixa Baixa { get; set; }
    }
}
