using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas
{
    /// <summary>
    /// The values of ClasseTerapeutica, found by their code.
    /// </summary>
    public static class ClassesTerapeuticas
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<ClasseTerapeutica> Dados => new ClasseTerapeutica[]
        {
            new Antimicrobiano(), new SujeitoAControleEspecial(), new NaoInformado()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static ClasseTerapeutica ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
