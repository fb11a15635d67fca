/*
 * Defaults Marca to MarcaSat.Nitere and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Nitere : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Nitere;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Nitere\\";
    }
}
