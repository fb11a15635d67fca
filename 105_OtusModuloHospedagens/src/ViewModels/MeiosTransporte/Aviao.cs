/*
 * Transport option with code 4 and the label "Avião", returned by case 4 of MeioTransporteFactory.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class Aviao : MeioTransporte
    {
        public override int Codigo
        {
            get { return 4; }
        }

        public override string Descricao
        {
            get { return "Avião"; }
        }
    }
}
