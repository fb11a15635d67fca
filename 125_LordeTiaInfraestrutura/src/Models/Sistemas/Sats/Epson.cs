/*
 * Defaults Marca to MarcaSat.Epson and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Epson : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Epson;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Epson\\";
    }
}
