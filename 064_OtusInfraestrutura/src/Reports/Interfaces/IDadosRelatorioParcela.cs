/*
 * One settled instalment row: document, order, due date, settlement value, interest, fine,
 * surcharge, discount and description. IDadosRelatorioRecibo lists these rows as ParcelasQuitadas.
 */
using System;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioParcela
    {
        string Documento { get; set; }
        int Ordem { get; set; }
        decimal ValorQuitacao { get; set; }
        DateTime Vencimento { get; set; }
        decimal Juro { get; set; }
        decimal Multa { get; set; }
        decimal Acrescimo { get; set; }
        decimal Desconto { get; set; }
        string Descricao { get; set; }
    }
}
