/*
 * Holds an OrigemMercadoria record whose numeric Codigo is kept apart from its key Id.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais
{
    public class OrigemMercadoria
    {
        public int Id { get; set; }
        public int Codigo { get; set; }

    }
}
