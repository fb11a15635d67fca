/*
 * Declares record D010, which identifies one establishment by CNPJ and holds its Bloco D child
 * records of types D100, D200 and D500.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// Registro D010: Identificação do estabelecimento
    /// </summary>
    public interface IRegistroD010 : IRegistro
    {
        /// <summary>
        /// 02 - CNPJ C 14 - N CNPJ do estabelecimento.
        /// </summary>
        string CNPJ { get; set; }

        /// <summary>
        /// Each child type repeats the pattern of C010: a settable list, a factory that returns a
        /// child, and an add method.
        /// </summary>
        List<IRegistroD100> RegistroD100 { get; set; }

        IRegistroD100 CriarRegistroD100();

        void AdicionarRegistroD100(IRegistroD100 registroD100);

        List<IRegistroD200> RegistroD200 { get; set; }

        IRegistroD200 CriarRegistroD200();

        void AdicionarRegistroD200(IRegistroD200 registroD200);

        List<IRegistroD500> RegistroD500 { get; set; }

        IRegistroD500 CriarRegistroD500();

        void AdicionarRegistroD500(IRegistroD500 registroD500);
    }
}
