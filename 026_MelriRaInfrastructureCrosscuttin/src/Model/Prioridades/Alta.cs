/*
 * Priority Alta, code 3; each instance carries the same values.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Prioridades
{
    /// <summary>
    /// Alta (code 3).
    /// </summary>
    public class Alta : Prioridade
    {
        public Alta() : base(3, "Alta")
        {
        }
    }
}
