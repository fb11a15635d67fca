/*
 * Data for a duplicata: the amount in words, issuer and customer identification and address, print
 * date, invoice number and value, plus the instalments as IDadosRelatorioParcelasDuplicata.
 */
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioDuplicata
    {
        /// <summary>
        /// ValorExtenso is a separate string from ValorFatura, so whoever fills the object must
        /// keep the two consistent.
        /// </summary>
        string ValorExtenso { get; set; }
        string NomeEmitente { get; set; }
        string CnpjEmitente { get; set; }
        string EnderecoEmitente { get; set; }
        string CidadeEmitente { get; set; }
        string UfEmitente { get; set; }
        string NomeCliente { get; set; }
        string CpfCnpjCliente { get; set; }
        string EnderecoCliente { get; set; }
        DateTime DataImpressao { get; set; }
        string NumeroFatura { get; set; }
        decimal ValorFatura { get; set; }

        IList<IDadosRelatorioParcelasDuplicata> ParcelasDuplicata { get; set; }
    }
}
