/*
 * Travel reason with code 3, the display label "Congresso/Feira", and the token "CONGRESSO_FEIRA"
 * in DescricaoFNRH.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class CongressoFeira : Motivo
    {
        public override int Codigo
        {
            get { return 3; }
        }

        public override string Descricao
        {
            get { return "Congresso/Feira"; }
        }

        public override string DescricaoFNRH
        {
            get { return "CONGRESSO_FEIRA"; }
        }
    }
}
