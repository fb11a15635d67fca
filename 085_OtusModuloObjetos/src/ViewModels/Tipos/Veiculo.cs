/*
 * A Tipo whose Codigo is fixed at 2 and whose Descricao is "Veículo".
 */
namespace Otus.Modulo.Objetos.ViewModels.Tipos
{
    public class Veiculo : Tipo
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Veículo"; }
        }
    }
}
