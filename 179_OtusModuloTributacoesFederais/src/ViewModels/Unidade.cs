/*
 * Tax-type choice with no members; its inherited Descricao returns "Unidade".
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    public class Unidade : TipoTributado
    {
    }
}
