/*
 * Insurer DTO with no members; its Null subtype is registered for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(SeguradoraDtoNull))]
    public class SeguradoraDto
    {

    }
}
