/*
 * Travel reason with code 6, the display label "Parentes/Amigos", and the token "PARENTES_AMIGOS"
 * in DescricaoFNRH.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class ParentesAmigos : Motivo
    {
        public override int Codigo
        {
            get { return 6; }
        }

        public override string Descricao
        {
            get { return "Parentes/Amigos"; }
        }

        public override string DescricaoFNRH
        {
            get { return "PARENTES_AMIGOS"; }
        }
    }
}
