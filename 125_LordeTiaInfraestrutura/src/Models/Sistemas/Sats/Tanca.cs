/*
 * Defaults Marca to MarcaSat.Tanca and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Tanca : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Tanca;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Tanca\\";
    }
}
