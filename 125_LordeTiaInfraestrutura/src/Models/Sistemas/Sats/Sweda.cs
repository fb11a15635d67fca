/*
 * Defaults Marca to MarcaSat.Sweda and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Sweda : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Sweda;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Sweda\\";
    }
}
