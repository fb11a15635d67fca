/*
 * Defaults Marca to MarcaSat.Care and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Care : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Care;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Care\\";
    }
}
