/*
 * Travel reason with code 5, the display label "Negócios", and the token "NEGOCIOS" in
 * DescricaoFNRH.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class Negocio : Motivo
    {
        public override int Codigo
        {
            get { return 5; }
        }

        public override string Descricao
        {
            get { return "Negócios"; }
        }

        public override string DescricaoFNRH
        {
            get { return "NEGOCIOS"; }
        }
    }
}
