/*
 * Flat record with Numero, Situacao, four dates (Emissao, Recebimento, Termino, Entrega),
 * DadosFaturamento and three totals; both strings default to empty and reject null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

public class HistoricoDavOsObjetoDto
{
    public long Numero { get; set; }

    private string situacao = string.Empty;

    public string Situacao
    {
        get => situacao;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            situacao = value;
        }
    }

    /// <summary>
    /// Each date starts at DateTime.MinValue, equal to default(DateTime), so an unassigned date
    /// reads as that value rather than as null.
    /// </summary>
    public DateTime Emissao { get; set; } = DateTime.MinValue;

    public DateTime Recebimento { get; set; } = DateTime.MinValue;

    public DateTime Termino { get; set; } = DateTime.MinValue;

    public DateTime Entrega { get; set; } = DateTime.MinValue;

    private string dadosFaturamento = string.Empty;

    public string DadosFaturamento
    {
        get => dadosFaturamento;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            dadosFaturamento = value;
        }
    }

    /// <summary>
    /// The totals are set independently; nothing here derives TotalOrdem from TotalServicos and
    /// TotalProdutos or checks that they agree.
    /// </summary>
    public decimal TotalServicos { get; set; }

    public decimal TotalProdutos { get; set; }

    public decimal TotalOrdem { get; set; }
}
