/*
 * Report model that pairs one set of header values (emitter, client, interest, fine, document
 * number, start date, operator) with a list of 40-column item rows. The constructor creates the
 * list empty, and every scalar property keeps its type default until a caller assigns it.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioCarne40Colunas : IDadosRelatorioCarne40Colunas
    {
        public DadosRelatorioCarne40Colunas()
        {
            // The list starts empty rather than null, so enumerating it before any row is added
            // sees zero items.
            CarneItens = new List<IDadosRelatorioCarneItem40Colunas>();
        }
        public string NomeEmitente { get; set; }
        public string FantasiaEmitente { get; set; }
        public string EnderecoEmitente { get; set; }
        public string TelefoneEmitente { get; set; }
        public string NomeCliente { get; set; }
        public string DocumentoCliente { get; set; }
        public decimal Juro { get; set; }
        public decimal Multa { get; set; }
        public long NumeroDocumento { get; set; }
        public DateTime DataInicioEmissao { get; set; }
        public string EnderecoCliente { get; set; }
        public string Operador { get; set; }
        public IList<IDadosRelatorioCarneItem40Colunas> CarneItens { get; set; }
    }
}
