/*
 * Declares a daily per-product summary under 60M: code, quantity, value, ICMS base, situation or
 * rate string and ICMS amount. Subtipo is read-only.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro60D : IRegistro
    {
        string Subtipo { get; }
        DateTime DataDeEmissao { get; set; }
        string NumeroDeSerieDeFabricacao { get; set; }
        string CodigoDaMercadoriaProdutoOuServico { get; set; }
        decimal Quantidade { get; set; }
        decimal ValorDaMercadoriaProdutoOuServico { get; set; }
        decimal BaseDeCalculoDoIcms { get; set; }
        string SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico { get; set; }
        decimal ValorDoIcms { get; set; }
    }
}
