/*
 * Pairs an opening and a closing JornadaPeriodo, each kept both as an object and as a separate
 * integer id.
 */
namespace TalriBex.ServiceG5.Objects.Jornadas
{
    public class Jornada
    {
        public int Id { get; set; }
        public JornadaPeriodo JornadaAbertura { get; set; }
        public int JornadaAberturaId { get; set; }
        public JornadaPeriodo JornadaFechamento { get; set; }
        public int JornadaFechamentoId { get; set; }
    }
}
