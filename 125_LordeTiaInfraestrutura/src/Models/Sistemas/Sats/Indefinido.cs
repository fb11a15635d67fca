/*
 * A Sat with no defaults: Marca starts as the enum's default value and DiretorioDll starts as
 * null.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Indefinido : Sat
    {
        public override MarcaSat Marca { get; set; }
        public override string DiretorioDll { get; set; }
    }
}
