/*
 * Base tax-situation record with an int Codigo; Csosn derives from it.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais.Base
{
    public class SituacaoTributaria
    {
        public int Id { get; set; }

        public int Codigo { get; set; }
    }
}
