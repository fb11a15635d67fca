/*
 * Declares a monthly per-product summary tied to type 61. MestreAnaliticoResumo is read-only, and
 * the month is kept as a full DateTime.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro61R : IRegistro
    {
        string MestreAnaliticoResumo { get; }
        DateTime MesEAnoDeEmissao { get; set; }
        string CodigoDoProduto { get; set; }
        decimal Quantidade { get; set; }
        decimal ValorBrutoDoProduto { get; set; }
        decimal BaseDeCalculoIcms { get; set; }
        decimal AliquotaDoProduto { get; set; }
    }
}
