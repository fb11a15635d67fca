/*
 * Holds one month's inventory figures for an item: a month label plus decimal price, quantity and
 * total. Total is stored as given and is not computed from Preco and Quantidade here, so changing
 * either leaves Total as it was.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
public class InventarioMesDto
{
    /// <summary>
    /// Empty by default; the label is free text and is not checked against any month name.
    /// </summary>
    private string _mes = string.Empty;
    public string Mes
    {
        get
        {
            return _mes ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto::Mes()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto::Mes()' to null.");
            }
            _mes = value;
        }
    }

    public decimal Preco { get; set; }

    public decimal Quantidade { get; set; }

    public decimal Total { get; set; }
}
