/*
 * Transport option with code 3 and the label "Automóvel", returned by case 3 of
 * MeioTransporteFactory.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class Automovel : MeioTransporte
    {
        public override int Codigo
        {
            get { return 3; }
        }

        public override string Descricao
        {
            get { return "Automóvel"; }
        }
    }
}
