/*
 * Passes code 3 and its text to ClasseTerapeutica; ClassesTerapeuticas.Dados lists it last.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas
{
    /// <summary>
    /// Não informado (code 3).
    /// </summary>
    public class NaoInformado : ClasseTerapeutica
    {
        public NaoInformado() : base(3, "Não informado")
        {
        }
    }
}
