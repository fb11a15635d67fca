/*
 * Data for a 40-column carnê. The header holds issuer and customer details, interest and fine, the
 * document number, the issue start date and the operator. The instalments are in CarneItens.
 */
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioCarne40Colunas
    {
        string NomeEmitente { get; set; }
        string FantasiaEmitente { get; set; }
        string EnderecoEmitente { get; set; }
        string TelefoneEmitente { get; set; }
        string NomeCliente { get; set; }
        string DocumentoCliente { get; set; }
        decimal Juro { get; set; }
        decimal Multa { get; set; }
        long NumeroDocumento { get; set; }
        DateTime DataInicioEmissao { get; set; }
        string EnderecoCliente { get; set; }
        string Operador { get; set; }

        /// <summary>
        /// Items use IDadosRelatorioCarneItem40Colunas, which omits the issuer, customer and rate
        /// fields that this parent holds once.
        /// </summary>
        IList<IDadosRelatorioCarneItem40Colunas> CarneItens { get; set; }
    }
}
