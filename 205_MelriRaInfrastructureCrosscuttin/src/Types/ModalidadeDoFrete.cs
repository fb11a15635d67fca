/*
 * Names the freight modes CIF, FOB and other.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types
{
    public enum ModalidadeDoFrete
    {
        Cif = 1,
        Fob = 2,
        /// <summary>
        /// Outros is declared last but is 0, so it is the default.
        /// </summary>
        Outros = 0
    }
}
