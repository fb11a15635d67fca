/*
 * Holds a Vendas_Ecf sale with its Ecf, its payment entries and its product and service lines, and
 * fills itself from a Vendas record. TransformarVendaParaVendaEcf copies the header fields and
 * reuses the source's Ecf and payment sequence. It converts each product and service line through
 * a new Itevendas_Ecf or IteServico_Ecf, passing the sale's Natureza to every line conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;


namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Vendas_Ecf
    {
        private string _nota;
        public int Id { get; set; }

        /// <summary>
        /// The setter trims surrounding whitespace, so " 123 " is stored as "123". Assigning null
        /// throws, because Trim is called on the value.
        /// </summary>
        public string Nota
        {
            get { return _nota; }
            set { _nota = value.Trim(); }
        }

        public string Modelo { get; set; }

        public string Serie { get; set; }

        public string SubSerie { get; set; }

        public string Origem { get; set; }

        public string Cfop { get; set; }

        public string Cliente { get; set; }

        public DateTime Data_Emissao { get; set; }

        public object Data_Saida { get; set; }

        public object Hora_Saida { get; set; }

        /// <summary>
        /// Formats a DateTime Data_Saida as dd-MM-yyy, where yyy still prints every digit of a
        /// four-digit year. It then appends a space and Hora_Saida's text and parses the result
        /// with ToDateTime on each read.
        /// </summary>
        public DateTime Data_Hora_Saida => string.Format("{0:dd-MM-yyy} {1}", Data_Saida, Hora_Saida).ToDateTime();

        public string Observacoes { get; set; }

        public string Adicionais { get; set; }

        public double Valor_Seguro { get; set; }

        public double Descontos { get; set; }

        public double Valor_Tot_Nota { get; set; }

        public string Vendedor { get; set; }

        public double Comissao { get; set; }

        public bool Cancelada { get; set; }

        public string Usuario { get; set; }

        public string Conta { get; set; }

        public string Custo { get; set; }

        public int Cod_Cid_Prest_Servico { get; set; }

        public string Importacoes { get; set; }

        public Ecf Ecf { get; set; }

        public IEnumerable<Vendas_FormasPag> FormasPagamento { get; set; }

        public IEnumerable<Itevendas_Ecf> ItensProdutos { get; set; }

        public IEnumerable<IteServico_Ecf> ItensServicos { get; set; }


        /// <summary>
        /// Mutates and returns this instance. vendas and both of its item sequences must be
        /// non-null, because Select throws ArgumentNullException on a null source.
        /// </summary>
        public Vendas_Ecf TransformarVendaParaVendaEcf(Vendas vendas)
        {
            Id = vendas.Id;
            Nota = vendas.Nota;
            Modelo = vendas.Modelo;
            Serie = vendas.Serie;
            SubSerie = vendas.SubSerie;
            Origem = vendas.Origem;
            Cliente = vendas.Cliente;
            Data_Emissao = vendas.Data_Emissao;
            Data_Saida = vendas.Data_Saida;
            Hora_Saida = vendas.Hora_Saida;
            Valor_Seguro = vendas.Valor_Seguro;
            Valor_Tot_Nota = vendas.Valor_Tot_Nota;
            Vendedor = vendas.Vendedor;
            Cancelada = vendas.Cancelada;
            Conta = vendas.Conta;
            Custo = vendas.Custo;
            Cod_Cid_Prest_Servico = vendas.Cod_Cid_Prest_Servico;
            Importacoes = vendas.Importacoes;
            // Ecf and FormasPagamento are shared by reference with vendas rather than converted,
            // so later changes to those objects show in both.
            Ecf = vendas.Ecf;
            FormasPagamento = vendas.FormasPagamento;
            // ToList runs every line conversion now, so the lists are fixed at call time instead
            // of re-running the Select each time they are enumerated.
            ItensProdutos = vendas.ItensProdutos
                                    .Select(itemProduto => new { itemProduto, itemProdutoEcf = new Itevendas_Ecf() })
                                    .Select(a => a.itemProdutoEcf.TransformarItevendaParaItevendaEcf(a.itemProduto, vendas.Natureza))
                                    .ToList();
            ItensServicos = vendas.ItensServicos.
                                    Select(itemServico => new { itemServico, itemServicoEcf = new IteServico_Ecf() })
                                    .Select(a => a.itemServicoEcf.TransformarIteservicoParaIteservicoEcf(a.itemServico, vendas.Natureza))
                                    .ToList();
            return this;
        }
    }
}
