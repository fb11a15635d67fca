/*
 * Transport option labeled "Bicicleta" whose Codigo is 1, the same code that Pe returns.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class Bicicleta : MeioTransporte
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Bicicleta"; }
        }
    }
}
