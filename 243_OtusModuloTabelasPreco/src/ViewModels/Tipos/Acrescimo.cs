/*
 * Acréscimo type, code 2. Under this type ValidarPercentual accepts any non-negative percentage.
 */
namespace Otus.Modulo.TabelasPreco.ViewModels.Tipos
{
    public class Acrescimo : Tipo
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Acréscimo"; }
        }
    }
}
