using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas
{
    /// <summary>
    /// The therapeutic class of a medicine for the controlled-drug reports (SNGPC).
    /// </summary>
    public abstract class ClasseTerapeutica : CodigoDescricao
    {
        protected ClasseTerapeutica()
        {
        }

        protected ClasseTerapeutica(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
