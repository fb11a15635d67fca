/*
 * Tax-type choice with no members; its inherited Descricao returns "Percentual".
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    public class Percentual : TipoTributado
    {
    }
}
