/*
 * Holds a Vendas_Nfce sale with a single Data_Hora value, ChaveAcesso, Protocolo and
 * Data_Hora_Autorizacao, double totals with Troco, its IteVendas_Nfce lines and its
 * VendasNfce_FormasPag payments. Unlike Vendas_Ecf, date and time are already one DateTime, Conta
 * and Custo are ints, and there is no conversion logic; every value is a plain settable property.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Vendas_Nfce
    {
        public string Nota { get; set; }

        public string Modelo { get; set; }

        public string Serie { get; set; }

        public string SubSerie { get; set; }

        public DateTime Data_Hora { get; set; }

        public string Cfops { get; set; }

        public string Cliente { get; set; }

        public string Vendedor { get; set; }

        public string Frete { get; set; }

        public double Tot_Desconto { get; set; }

        public double Tot_Seguro { get; set; }

        public double Tot_Outras { get; set; }

        public double Tot_Nota { get; set; }

        public string Totaliza_Cfop { get; set; }

        public string Obs { get; set; }

        public int Conta { get; set; }

        public int Custo { get; set; }

        public int IndPag { get; set; }

        public string ChaveAcesso { get; set; }

        public DateTime Data_Hora_Autorizacao { get; set; }

        public string Protocolo { get; set; }

        public double Troco { get; set; }

        public bool Cancelado { get; set; }

        public int Sequencia { get; set; }

        public string Importados { get; set; }

        public IEnumerable<IteVendas_Nfce> ItensProdutos { get; set; }

        public IEnumerable<VendasNfce_FormasPag> FormasPagamento { get; set; }
    }
}
