/*
 * Travel reason with code 0, the display label "Lazer/Férias", and the token "LAZER_FERIAS" in
 * DescricaoFNRH.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class LazerFerias : Motivo
    {
        public override int Codigo
        {
            get { return 0; }
        }

        public override string Descricao
        {
            get { return "Lazer/Férias"; }
        }

        public override string DescricaoFNRH
        {
            get { return "LAZER_FERIAS"; }
        }
    }
}
