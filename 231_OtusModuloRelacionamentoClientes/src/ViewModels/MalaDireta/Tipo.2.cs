/*
 * Base for selectable options, each exposing a numeric code and display text.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public abstract class Tipo
    {
        public abstract int Codigo { get; }

        public abstract string Descricao { get; }
    }
}
