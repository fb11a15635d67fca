/*
 * Abstract base that requires subclasses to render themselves as text through ToText.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
    public abstract class RespostaConsulta
    {
        public abstract string ToText();
    }
}
