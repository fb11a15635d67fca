namespace MelriRa.Infrastructure.Crosscutting.Model.Prioridades
{
    /// <summary>
    /// Builds a priority from its code.
    /// </summary>
    public class PrioridadeFactory
    {
        public static PrioridadeFactory Init() => new PrioridadeFactory();

        /// <summary>
        /// The priority of the code; null when no priority has it.
        /// </summary>
        public Prioridade Criar(int codigo) => Prioridades.ObterPorCodigo(codigo);
    }
}
