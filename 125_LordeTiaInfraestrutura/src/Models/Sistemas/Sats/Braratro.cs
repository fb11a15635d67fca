using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    /// <summary>
    /// The Braratro library folder is relative and ends with a separator, so file names append
    /// directly.
    /// </summary>
    public class Braratro : Sat
    {
        public override MarcaSat Marca { get; set; } = MarcaSat.Braratro;

        public override string DiretorioDll { get; set; } = "DllFabricantes\\Braratro\\";
    }
}
