/*
 * Declares one export item entry that ties an export registration and date to the sender's
 * invoice: CNPJ, state registration, state, long number, date, model, series, product code and
 * decimal quantity, unit value and total.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro86 : IRegistro
    {
        string RegistroDeExportacao { get; set; }
        DateTime DataDoRegistro { get; set; }
        string CnpjDoRemetente { get; set; }
        string InscricaoEstadualDoRemetente { get; set; }
        string UnidadeDaFederacao { get; set; }
        long NumeroDaNotaFiscal { get; set; }
        DateTime DataDeEmissao { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        string CodigoDoProduto { get; set; }
        decimal Quantidade { get; set; }
        decimal ValorUnitarioDoProduto { get; set; }
        decimal ValorDoProduto { get; set; }
        int Relacionamento { get; set; }
    }
}
