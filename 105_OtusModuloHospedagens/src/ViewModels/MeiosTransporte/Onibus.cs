/*
 * Transport option with code 2 and the label "Ônibus", returned by factory case 2.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class Onibus : MeioTransporte
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Ônibus"; }
        }
    }
}
