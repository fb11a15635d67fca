/*
 * Transport option with code 7 and the label "Trem", returned by factory case 7.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class Trem : MeioTransporte
    {
        public override int Codigo
        {
            get { return 7; }
        }

        public override string Descricao
        {
            get { return "Trem"; }
        }
    }
}
