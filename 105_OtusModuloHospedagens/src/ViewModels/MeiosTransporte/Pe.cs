/*
 * Transport option with code 1 and the label "A pé", which the factory also returns for every
 * unmapped code.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class Pe : MeioTransporte
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "A pé"; }
        }
    }
}
