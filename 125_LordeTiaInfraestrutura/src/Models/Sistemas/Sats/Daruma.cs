/*
 * Defaults Marca to MarcaSat.Daruma and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Daruma : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Daruma;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Daruma\\";
    }
}
