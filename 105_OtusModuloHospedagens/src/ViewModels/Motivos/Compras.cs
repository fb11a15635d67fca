/*
 * Travel reason with code 2, the display label "Compras", and the upper-case token "COMPRAS" in
 * DescricaoFNRH.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class Compras : Motivo
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Compras"; }
        }

        public override string DescricaoFNRH
        {
            get { return "COMPRAS"; }
        }
    }
}
