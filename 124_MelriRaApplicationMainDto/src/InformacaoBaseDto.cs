/*
 * Has no members; BoleanoTextoDto and both search DTOs derive from it.
 */
namespace MelriRa.Application.Main.Dto
{
    public class InformacaoBaseDto
    {
    }
}
