/*
 * Wraps a byte-array setting that starts empty rather than null; ByteDtoNull also empties Titulo,
 * and KnownType lets it stand in for ByteDto during data-contract serialization.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof(ByteDtoNull))]
    public class ByteDto : TipoDto
    {
        public virtual byte[] Valor { get; set; } = new byte[0];
    }

    public class ByteDtoNull : ByteDto
    {
        public override string Titulo { get; set; } = string.Empty;
        public override byte[] Valor { get; set; } = new byte[0];
    }
}
