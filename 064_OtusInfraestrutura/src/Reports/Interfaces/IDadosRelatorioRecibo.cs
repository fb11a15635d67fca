/*
 * Receipt data: the amount and the amount in words, issuer and customer identification with
 * separate CNPJ and CPF fields, settled instalments, receipt date, remaining balance, user name
 * and an IsPagamento flag.
 */
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioRecibo
    {
        decimal Valor { get; set; }
        string ValorExtenso { get; set; }
        string NomeEmitente { get; set; }
        string CpfCnpjEmitente { get; set; }
        string NomeCliente { get; set; }
        string CnpjCliente { get; set; }
        string CpfCliente { get; set; }
        IList<IDadosRelatorioParcela> ParcelasQuitadas { get; set; }
        DateTime DataRecebimento { get; set; }
        decimal SaldoDevedor { get; set; }
        string NomeUsuario { get; set; }
        bool IsPagamento { get; set; }
    }
}
