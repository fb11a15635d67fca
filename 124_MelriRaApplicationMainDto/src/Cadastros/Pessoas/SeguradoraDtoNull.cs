/*
 * Null-object counterpart of SeguradoraDto, adding no members of its own.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class SeguradoraDtoNull : SeguradoraDto
    {

    }
}
