using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

/// <summary>
/// Classe <see cref="EcfProdutoServico">EcfProdutoServico</see>.
/// </summary>
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes;

/// <summary>
/// Classe EcfProdutoServico.
/// </summary>
public class EcfProdutoServico : IEcfProdutoServico
{
    /// <summary>
    /// Percentual da aliquota.
    /// </summary>
    private decimal _percentualAliquota;

    /// <summary>
    /// Descrição do produto ou serviço.
    /// </summary>
    private string _descricao;

    /// <summary>
    /// Tipo de tributação do item.
    /// </summary>
    private Tributacao _tipoTributacao;

    /// <summary>
    /// Quantidade do produto ou serviço.
    /// </summary>
    private decimal _quantidade;

    /// <summary>
    /// Preço unitário do produto ou serviço.
    /// </summary>
    private decimal _precoUnitario;

    /// <summary>
    /// Código do produto ou serviço.
    /// </summary>
    private string _codigo;

    /// <summary>
    /// Descrição da unidade de medida do produto ou serviço.
    /// </summary>
    private string _unidadeMedida;

    /// <summary>
    /// Arredondar o total do item introduzindo os acréscimos e descontos de forma proporcional no valor do item.
    /// </summary>
    private bool _arredondar;

    /// <summary>
    /// Tipo de tributação do item.
    /// </summary>
    /// <value>The type of the tipo tributacao.</value>
    public Tributacao TipoTributacao { get => _tipoTributacao; set => _tipoTributacao = value; }

    /// <summary>
    /// Alíquota de tributação do item.
    /// Inválido se os parâmetros strIndiceTecnicoProducao e strAliquotaST forem utilizados em conjunto
    /// Inválido se informada alíquota de serviço (S) e o valor da aliquota nó for suportado pelo equipamento
    /// </summary>
    public decimal PercentualAliquota
    {
        // Returns the stored rate only for TarifaSubstituida or IPI; for any other type, including
        // the default ISS, it reads as 0 even after a non-zero value is set, so set TipoTributacao
        // first or the rate is hidden.
        get => TipoTributacao == Tributacao.TarifaSubstituida || TipoTributacao == Tributacao.IPI ? _percentualAliquota : 0;
        set => _percentualAliquota = value;
    }

    /// <summary>
    /// Quantidade do produto ou serviço.
    /// </summary>
    public decimal Quantidade { get => _quantidade; set => _quantidade = value; }

    /// <summary>
    /// Preço unitário do produto ou serviço.
    /// </summary>
    public decimal PrecoUnitario { get => _precoUnitario; set => _precoUnitario = value; }

    /// <summary>
    /// Código do produto ou serviço.
    /// </summary>
    public string Codigo { get => _codigo; set => _codigo = value; }

    /// <summary>
    /// Descrição da unidade de medida do produto ou serviço.
    /// </summary>
    public string UnidadeMedida { get => _unidadeMedida; set => _unidadeMedida = value; }

    /// <summary>
    /// Descrição do produto ou serviço.
    /// </summary>
    public string Descricao
    {
        // Accents are stripped and every "|" removed on each read, so "Café|Leite" comes back as
        // "CafeLeite"; the stored value keeps the original text.
        get => HelperString.RemoveDiacritics(_descricao).Replace("|", "");
        set => _descricao = value;
    }

    /// <summary>
    /// Arredondar o total do item introduzindo os acréscimos e descontos de forma
    /// proporcional no valor do item.
    /// </summary>
    public bool Arredondar { get => _arredondar; set => _arredondar = value; }

    /// <summary>
    /// Construtor da classe.
    /// </summary>
    public EcfProdutoServico()
    {
        // Defaults to ISS, which makes PercentualAliquota read as 0 until the type is changed.
        TipoTributacao = Tributacao.ISS;
        PercentualAliquota = 0;
        // Quantity starts at 1 so an item with only a price set totals that price.
        Quantidade = 1;
        PrecoUnitario = 0;
        Codigo = string.Empty;
        Descricao = string.Empty;
        UnidadeMedida = string.Empty;
        Arredondar = false;
    }
}
