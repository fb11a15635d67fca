/*
 * Holds a date range, a document string and a completeness flag that select the identified sales
 * written to a file.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class GeradorArquivoVendasIdentificadasCpfCnpjPafEcfDto
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public string Documento { get; set; } = string.Empty;
        public bool Completo { get; set; }
    }
}
