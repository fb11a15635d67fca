/*
 * Holds the values of a type 41 record: origin municipality code, services total, ticket count and
 * ICMS base and amount. It provides no way to fill them here, and ObterLinha returns an empty
 * string.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <summary>
///     Registro 41
/// </summary>
public class Registro41 : IRegistro
{
    public string Tipo => "41";

    public int CodigoIbgeMunicipioOrigem { get; protected set; }
    public decimal TotalServicos         { get; protected set; }
    public int QuantidadeBilhetes        { get; protected set; }
    public decimal BaseCalculoIcms       { get; protected set; }
    public decimal ValorIcms             { get; protected set; }

    public string ObterLinha() => string.Empty;
}
