/*
 * Defaults Marca to MarcaSat.ControlId and DiretorioDll to a relative folder ending in a
 * separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class ControlId : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.ControlId;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\ControlId\\";
    }
}
