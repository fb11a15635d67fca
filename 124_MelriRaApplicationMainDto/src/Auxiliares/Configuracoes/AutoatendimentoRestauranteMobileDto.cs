/*
 * Holds the settings for a restaurant's mobile self-service screen: a start-screen image, a
 * start-screen text and an average service time. Both strings default to empty and reject null on
 * set, so an unset value reads as an empty string.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
public class AutoatendimentoRestauranteMobileDto
{
    /// <summary>
    /// Starts empty rather than null, and the setter throws ArgumentNullException on null, so the
    /// getter's InvalidOperationException can only be reached if the field is written some other
    /// way than through this setter.
    /// </summary>
    private string _imagemTelaInicial = string.Empty;
    public string ImagemTelaInicial
    {
        get
        {
            return _imagemTelaInicial ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.AutoatendimentoRestauranteMobileDto::ImagemTelaInicial()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.AutoatendimentoRestauranteMobileDto::ImagemTelaInicial()' to null.");
            }
            _imagemTelaInicial = value;
        }
    }

    private string _textoTelaInicial = string.Empty;
    public string TextoTelaInicial
    {
        get
        {
            return _textoTelaInicial ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.AutoatendimentoRestauranteMobileDto::TextoTelaInicial()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.AutoatendimentoRestauranteMobileDto::TextoTelaInicial()' to null.");
            }
            _textoTelaInicial = value;
        }
    }

    /// <summary>
    /// A plain int with no guard or range check; it defaults to 0 and accepts negatives.
    /// </summary>
    public int TempoMedioAtendimento { get; set; }
}
