/*
 * Transport option with code 6 and the label "Navio/Barco", returned by factory case 6.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class NavioBarco : MeioTransporte
    {
        public override int Codigo
        {
            get { return 6; }
        }

        public override string Descricao
        {
            get { return "Navio/Barco"; }
        }
    }
}
