/*
 * Fallback object type with code 3, used when neither vehicle nor serial applies.
 */
namespace Otus.Modulo.Objetos.ViewModels.Tipos
{
    public class Outro : Tipo
    {
        public override int Codigo => 3;

        public override string Descricao => "Outro";
    }
}
