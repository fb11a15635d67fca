/*
 * Defines the priority with code 2, whose text is "Normal" rather than the class name.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Prioridades
{
    /// <summary>
    /// Normal (code 2).
    /// </summary>
    public class Media : Prioridade
    {
        public Media() : base(2, "Normal")
        {
        }
    }
}
