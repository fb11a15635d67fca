/*
 * Null-object variant of CNHDto: each overridden getter returns a fixed empty value,
 * DateTime.MinValue for dates and string.Empty for text.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

public class CNHDtoNull : CNHDto
{
    public override DateTime DataExpedicao => DateTime.MinValue;

    public override string OrgaoEmissor => string.Empty;

    public override DateTime DataValidade => DateTime.MinValue;

    public override string Categoria => string.Empty;

    public override string Serie => string.Empty;

    /// <summary>
    /// Builds a new UFDtoNull on every read, so two reads never return the same instance.
    /// </summary>
    public override UFDto Uf => new UFDtoNull();

    public override string Numero => string.Empty;
}
