/*
 * Holds an order header (PedVenda) with its totals, dates, parties and status, and its product
 * lines (ProPedVenda), reached through ItensProdutos. Both types carry a Numero field. Each line
 * keeps three quantities (Qtd_Ped, Qtd_Ent, Qtd_Sal) and matching Grade_Qua_* strings as
 * independent values, and no code here derives one from another. Only ProPedVenda.Codigo
 * normalises on assignment; every other member stores exactly what it is given.
 */
using TalriBex.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class PedVenda
    {
        public int Id { get; set; }
        public string Numero { get; set; }
        public string Cliente { get; set; }
        public string Orcamento { get; set; }
        public DateTime Data_Emissao { get; set; }
        public DateTime Data_Entrega { get; set; }
        public int Prazo { get; set; }
        public string Observacao { get; set; }
        public double Valor_Ipi { get; set; }
        public double Valor_Tot_Pro { get; set; }
        public double Valor_Frete { get; set; }
        public double Valor_Seguro { get; set; }
        public double Outras_Despesas { get; set; }
        public double Descontos { get; set; }
        public double Valor_Total { get; set; }
        public string Transportadora_1 { get; set; }
        public string Vendedor { get; set; }
        public bool Frete_Destinatiario { get; set; }
        public string Situacao { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Null until assigned, because nothing here creates an empty sequence.
        /// </summary>
        public IEnumerable<ProPedVenda> ItensProdutos { get; set; }
    }

    public class ProPedVenda
    {
        private string _codigo;

        public string Numero { get; set; }
        public int Item { get; set; }

        public string Codigo
        {
            get
            {
                return _codigo;
            }
            set
            {
                // Applies the same digits-only rule as IteVendas.Codigo. A value like "0099" is
                // converted by ToInt and stored without leading zeros, a value with any other
                // character stays as given, and null throws from All.
                _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value;
            }
        }

        public string Barras { get; set; }
        public string Und { get; set; }
        public string Grade_X { get; set; }
        public string Grade_Y { get; set; }
        public string Grade_Qua_Ped { get; set; }
        public string Grade_Qua_Ent { get; set; }
        public string Grade_Qua_Sal { get; set; }
        public string Grade_Vendida { get; set; }
        public double Valor_Unitario { get; set; }
        public double Valor_Total { get; set; }
        public double Valor_Ipi { get; set; }
        public double Desconto { get; set; }
        public double Acrescimo { get; set; }
        public double Valor_Tot_Pro { get; set; }
        public string Fornecedor { get; set; }
        public double Qtd_Ped { get; set; }
        public double Qtd_Ent { get; set; }
        /// <summary>
        /// Stored as given; nothing here keeps it in step with Qtd_Ped and Qtd_Ent.
        /// </summary>
        public double Qtd_Sal { get; set; }
        public double Ali_Ipi { get; set; }
        public string Obs { get; set; }
        public bool Cancelado { get; set; }
        public double Desconto_Total { get; set; }
        public double Acrescimo_Total { get; set; }
        public int IdMovimentacao { get; set; }
    }
}
