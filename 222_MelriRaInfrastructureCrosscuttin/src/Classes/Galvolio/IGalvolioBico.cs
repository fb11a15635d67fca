/*
 * Contract exposing its owning IGalvolioConcentrador plus byte NumeroBico and NumeroBomba values.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio
{
    public interface IGalvolioBico
    {
        IGalvolioConcentrador Concentrador { get; }

        byte NumeroBico { get; }

        byte NumeroBomba { get; }
    }
}
