/*
 * Carries one get-only flag, Ativo, fixed when the constructor runs.
 */
namespace Otus.Infraestrutura.Models.Sessoes
{
    public class TestouWebServiceAtivoEvent
    {
        public TestouWebServiceAtivoEvent(bool ativo)
        {
            Ativo = ativo;
        }

        public bool Ativo { get; }
    }
}
