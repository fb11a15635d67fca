/*
 * Data for a promissory note: due and print dates, value, issuer and customer identification,
 * customer address and a free-text Observacao.
 */
using System;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioNotaPromissoria
    {
        DateTime Vencimento { get; set; }
        DateTime DataImpressao { get; set; }
        /// <summary>
        /// VencimentoExtenso and ValorExtenso are independent strings with no tie to Vencimento and
        /// Valor in this contract.
        /// </summary>
        string VencimentoExtenso { get; set; }
        decimal Valor { get; set; }
        string ValorExtenso { get; set; }
        string NomeEmitente { get; set; }
        string CnpjEmitente { get; set; }
        string CidadeEmitente { get; set; }
        string UfEmitente { get; set; }
        string NomeCliente { get; set; }
        string CnpjCpfClienteFormatado { get; set; }
        string EnderecoCliente { get; set; }
        string Observacao { get; set; }
    }
}
