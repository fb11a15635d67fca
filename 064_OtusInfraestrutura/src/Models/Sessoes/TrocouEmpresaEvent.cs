/*
 * No members are declared, so the type itself is all it conveys.
 */
namespace Otus.Infraestrutura.Models.Sessoes
{
    public class TrocouEmpresaEvent
    {
    }
}
