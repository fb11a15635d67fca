/*
 * An empty carrier type whose null-object subtype is registered as a KnownType for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (TransportadoraDtoNull))]
    public class TransportadoraDto
    {
    }

    public class TransportadoraDtoNull : TransportadoraDto
    {
    }
}
