/*
 * Data-less patient role marker and its null object.
 */
namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Paciente
    {
        public Paciente()
        {
        }
    }

    public class PacienteNull : Paciente
    {
        public PacienteNull()
        {

        }
    }
}
