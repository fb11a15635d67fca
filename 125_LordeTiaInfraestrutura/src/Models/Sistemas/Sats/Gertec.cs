/*
 * Defaults Marca to MarcaSat.Gertec and DiretorioDll to a relative folder ending in a separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Gertec : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Gertec;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Gertec\\";
    }
}
