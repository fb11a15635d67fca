/*
 * One carnê instalment with its own copy of the issuer and customer identification, so every row
 * is self-contained. It adds the document, order, due date, instalment value, total of duplicates,
 * reference, interest, fine and an individual-print flag.
 */
using System;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioCarneItem
    {
        string NomeEmitente { get; set; }
        string FantasiaEmitente { get; set; }
        string EnderecoEmitente { get; set; }
        string CpfCnpjEmitente { get; set; }
        string TelefoneEmitente { get; set; }
        string TelefoneCliente { get; set; }
        string NomeCliente { get; set; }
        string EnderecoCliente { get; set; }
        string CpfCnpjCliente { get; set; }
        string Documento { get; set; }
        int Ordem { get; set; }
        DateTime Vencimento { get; set; }
        /// <summary>
        /// TotalDuplicatas sits beside ValorParcela, so a row carries both the overall total and
        /// its own instalment.
        /// </summary>
        decimal TotalDuplicatas { get; set; }
        decimal ValorParcela { get; set; }
        long Referencia { get; set; }
        decimal Juro { get; set; }
        decimal Multa { get; set; }
        bool IsImpressaoIndividual { get; set; }
    }
}
