/*
 * Declares a monthly per-product summary with a read-only subtype and a month-and-year DateTime
 * whose day part is the caller's choice.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro60R : IRegistro
    {
        string Subtipo { get; }
        DateTime MesEAnoDeEmissao { get; set; }
        string CodigoDaMercadoriaProdutoOuServico { get; set; }
        decimal Quantidade { get; set; }
        decimal ValorDaMercadoriaProdutoOuServico { get; set; }
        decimal BaseDeCalculoIcms { get; set; }
        string SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico { get; set; }
    }
}
