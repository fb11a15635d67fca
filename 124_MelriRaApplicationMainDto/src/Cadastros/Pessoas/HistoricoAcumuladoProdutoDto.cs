/*
 * Adds CodigoBarras, which defaults to empty and throws ArgumentNullException on null, and
 * PrecoUnitario to the fields inherited from HistoricoAcumuladoProdutoServicoDto.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

public class HistoricoAcumuladoProdutoDto : HistoricoAcumuladoProdutoServicoDto
{
    private string codigoBarras = string.Empty;

    public string CodigoBarras
    {
        get => codigoBarras;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            codigoBarras = value;
        }
    }

    public decimal PrecoUnitario { get; set; }
}
