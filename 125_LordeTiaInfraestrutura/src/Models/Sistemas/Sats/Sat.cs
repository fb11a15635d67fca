/*
 * Base pairing a MarcaSat brand with a DiretorioDll folder path; its subclasses override both.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Sats
{
    public class Sat
    {
        public virtual MarcaSat Marca { get; set; }
        public virtual string DiretorioDll { get; set; }
    }
}
