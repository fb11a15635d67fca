/*
 * Declares a communication or telecom service document. Numero is an int, TipoDeReceita and
 * Situacao are enums, and Aliquota is an int, so it holds only whole rates, unlike the decimal
 * rate in type 50.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro76 : IRegistro
    {
        string Cnpjcpf { get; set; }
        string InscricaoEstadual { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        string Subserie { get; set; }
        int Numero { get; set; }
        int Cfop { get; set; }
        TipoDeReceita TipoDeReceita { get; set; }
        DateTime DataDeEmissaoRecebimento { get; set; }
        string UnidadeDaFederacao { get; set; }
        decimal ValorTotal { get; set; }
        decimal BaseDeCalculoIcms { get; set; }
        decimal ValorDoIcms { get; set; }
        decimal IsentaOuNaoTributada { get; set; }
        decimal Outras { get; set; }
        int Aliquota { get; set; }
        SituacaoDaNotaFiscal Situacao { get; set; }
    }
}
