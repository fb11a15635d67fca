/*
 * Travel reason with code 7, the display label "Religião", and the token "RELIGIAO" in
 * DescricaoFNRH.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class Religiao : Motivo
    {
        public override int Codigo
        {
            get { return 7; }
        }

        public override string Descricao
        {
            get { return "Religião"; }
        }

        public override string DescricaoFNRH
        {
            get { return "RELIGIAO"; }
        }
    }
}
