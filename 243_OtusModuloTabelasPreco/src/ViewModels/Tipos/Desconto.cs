/*
 * Desconto type, code 1. TipoComboBoxViewModel selects it when the DTO's Desconto flag is set.
 */
namespace Otus.Modulo.TabelasPreco.ViewModels.Tipos
{
    public class Desconto : Tipo
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Desconto"; }
        }
    }
}
