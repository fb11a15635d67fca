/*
 * Carries one serial string for an enablement record; it starts empty and null is refused on set,
 * so an unset Serial reads as empty, not null.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
public class HabilitacaoDto
{
    private string _serial = string.Empty;
    public string Serial
    {
        get
        {
            return _serial ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.HabilitacaoDto::Serial()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.HabilitacaoDto::Serial()' to null.");
            }
            _serial = value;
        }
    }
}
