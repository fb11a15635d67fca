/*
 * Declares an item-level subrecord under 60M. It identifies the document by model and int order
 * number and carries item number, product code, quantity, value, ICMS base, situation string and
 * ICMS.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro60I : IRegistro
    {
        /// <summary>
        /// Read-only like the other 60 subtypes, so only the implementation sets it.
        /// </summary>
        string Subtipo { get; }
        DateTime DataDeEmissao { get; set; }
        string NumeroDeSerieDeFabricacao { get; set; }
        string ModeloDoDocumentoFiscal { get; set; }
        int NumeroDeOrdemDoDocumentoFiscal { get; set; }
        int NumeroDoItem { get; set; }
        string CodigoDaMercadoriaProdutoOuServico { get; set; }
        decimal Quantidade { get; set; }
        decimal ValorDaMercadoriaProduto { get; set; }
        decimal BaseDeCalculoDoIcms { get; set; }
        string SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico { get; set; }
        decimal ValorDoIcms { get; set; }
    }
}
