/*
 * Contract for block 0: holds a 0000 and a 0990 record, each made through its void Criar method.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IBloco0 : IBloco
    {
        IRegistro0000 Registro0000 { get; set; }
        void CriarRegistro0000();

        IRegistro0990 Registro0990 { get; set; }
        void CriarRegistro0990();
    }
}
