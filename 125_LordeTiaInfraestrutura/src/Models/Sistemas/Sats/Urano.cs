/*
 * Defaults Marca to MarcaSat.Urano and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Urano : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Urano;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Urano\\";
    }
}
