/*
 * Defaults Marca to MarcaSat.Dimep and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Dimep : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Dimep;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Dimep\\";
    }
}
