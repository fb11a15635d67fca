/*
 * Block 1 follows block 0's shape: an opening 1001 and a closing 1990, each with a property filled
 * by its Criar method.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
    public interface IBloco1 : IBloco
    {
        IRegistro1001 Registro1001 { get; set; }

        void CriarRegistro1001();

        IRegistro1990 Registro1990 { get; set; }

        void CriarRegistro1990();
    }
}
