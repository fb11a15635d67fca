/*
 * Travel reason with code 8, the display label "Saúde", and the token "SAUDE" in DescricaoFNRH.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class Saude : Motivo
    {
        public override int Codigo
        {
            get { return 8; }
        }

        public override string Descricao
        {
            get { return "Saúde"; }
        }

        public override string DescricaoFNRH
        {
            get { return "SAUDE"; }
        }
    }
}
