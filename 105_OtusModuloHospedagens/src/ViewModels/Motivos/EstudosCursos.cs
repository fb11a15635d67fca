/*
 * Travel reason with code 4, the display label "Estudos/Cursos", and the token "ESTUDOS_CURSOS" in
 * DescricaoFNRH.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class EstudosCursos : Motivo
    {
        public override int Codigo
        {
            get { return 4; }
        }

        public override string Descricao
        {
            get { return "Estudos/Cursos"; }
        }

        public override string DescricaoFNRH
        {
            get { return "ESTUDOS_CURSOS"; }
        }
    }
}
