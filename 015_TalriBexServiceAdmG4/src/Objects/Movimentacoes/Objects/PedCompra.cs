/*
 * Holds a PedCompra header with Fornecedor, emission and delivery dates, a Prazo count and the
 * order's double totals, together with its ProPedCompra lines in ItensProdutos. The totals are
 * plain settable values, and nothing here checks that Valor_Total matches the item lines.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class PedCompra
    {
        public int Id { get; set; }

        public string Numero { get; set; }

        public string Fornecedor { get; set; }

        public string Nome { get; set; }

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

        public string Situacao { get; set; }

        public IEnumerable<ProPedCompra> ItensProdutos { get; set; }
    }
}
