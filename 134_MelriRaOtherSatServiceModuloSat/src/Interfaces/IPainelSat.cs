/*
 * Declares the load and unload hooks that SeletorSat calls when it switches the shown panel.
 */
namespace MelriRa.Other.SatService.Modulo.Sat.Interfaces
{

    public interface IPainelSat
    {
        void Load();
        void Unload();
    }

}
