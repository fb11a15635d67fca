/*
 * Transport option with code 5 and the label "Moto", returned by factory case 5.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class Moto : MeioTransporte
    {
        public override int Codigo
        {
            get { return 5; }
        }

        public override string Descricao
        {
            get { return "Moto"; }
        }
    }
}
