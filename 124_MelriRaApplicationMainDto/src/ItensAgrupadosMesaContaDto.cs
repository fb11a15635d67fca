/// <summary>
/// Holds a grouped item's description, code, unit value, quantity and total. Total is stored as
/// given and is not computed from the other values.
/// </summary>
public class ItensAgrupadosMesaContaDto
{
    private string _descricao = string.Empty;
    private string _codigo = string.Empty;
    public string Descricao
    {
        get => _descricao;
        set => _descricao = value;
    }
    public string Codigo
    {
        get => _codigo;
        set => _codigo = value;
    }
    public decimal ValorUnitario { get; set; }
    public decimal Quantidade { get; set; }
    public decimal Total { get; set; }
}
