/*
 * IsEntregador is true only for an exact EntregadorDto; the null subtype and any other subclass
 * report false.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(EntregadorDtoNull))]
    public class EntregadorDto
    {
        public bool IsEntregador => GetType() == typeof(EntregadorDto);
    }

    public class EntregadorDtoNull : EntregadorDto { }
}
