/*
 * Holds a SAT device's manufacturing number and brand; its null subtype always reports an empty
 * number and MarcaSat.Nenhum.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
    [KnownType(typeof(SatDtoNull))]
    public class SatDto
    {
        public virtual string NumeroFabricacao { get; set; } = string.Empty;
        /// <summary>
        /// Without an initializer, a new instance carries the enum's default value.
        /// </summary>
        public virtual MarcaSat Marca { get; set; }
    }

    public class SatDtoNull : SatDto
    {
        public override string NumeroFabricacao => string.Empty;
        public override MarcaSat Marca => MarcaSat.Nenhum;
    }
}
