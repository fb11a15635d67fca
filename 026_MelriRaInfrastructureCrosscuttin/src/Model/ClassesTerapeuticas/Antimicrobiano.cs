/*
 * Passes code 1 and its text to ClasseTerapeutica; ClassesTerapeuticas.Dados lists it first.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas
{
    /// <summary>
    /// Antimicrobiano (code 1).
    /// </summary>
    public class Antimicrobiano : ClasseTerapeutica
    {
        public Antimicrobiano() : base(1, "Antimicrobiano")
        {
        }
    }
}
