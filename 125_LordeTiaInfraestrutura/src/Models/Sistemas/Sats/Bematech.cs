/*
 * Defaults Marca to MarcaSat.Bematech and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Bematech : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Bematech;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Bematech\\";
    }
}
