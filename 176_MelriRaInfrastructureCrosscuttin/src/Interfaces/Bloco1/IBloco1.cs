/*
 * Contract for block 1: holds a 1001 record and a 1990 record, each set through its void Criar
 * method.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1
{
    public interface IBloco1 : IBloco
    {
        IRegistro1001 Registro1001 { get; set; }
        void CriarRegistro1001();

        IRegistro1990 Registro1990 { get; set; }
        void CriarRegistro1990();
    }
}
