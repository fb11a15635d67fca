/*
 * Defaults Marca to MarcaSat.Elgin and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Elgin : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Elgin;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Elgin\\";
    }
}
