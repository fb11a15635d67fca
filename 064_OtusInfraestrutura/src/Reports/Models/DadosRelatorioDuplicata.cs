/*
 * Report model holding emitter and client data, an invoice number and value, a spelled-out value
 * string and a list of installment entries. The constructor creates the list empty. ValorExtenso
 * is a plain property, so nothing here keeps it in step with ValorFatura.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioDuplicata : IDadosRelatorioDuplicata
    {
        public DadosRelatorioDuplicata()
        {
            ParcelasDuplicata = new List<IDadosRelatorioParcelasDuplicata>();
        }
        public string ValorExtenso { get; set; }
        public string NomeEmitente { get; set; }
        public string CnpjEmitente { get; set; }
        public string EnderecoEmitente { get; set; }
        public string CidadeEmitente { get; set; }
        public string UfEmitente { get; set; }
        public string NomeCliente { get; set; }
        public string CpfCnpjCliente { get; set; }
        public string EnderecoCliente { get; set; }
        public DateTime DataImpressao { get; set; }
        public string NumeroFatura { get; set; }
        public decimal ValorFatura { get; set; }
        public IList<IDadosRelatorioParcelasDuplicata> ParcelasDuplicata { get; set; }
    }
}
