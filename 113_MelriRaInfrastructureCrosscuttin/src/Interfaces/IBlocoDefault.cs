/*
 * Contract for a block holding one 0000 record and one 9999 record, each with a void factory
 * method.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IBlocoDefault : IBloco
    {
        IRegistro0000 Registro0000 { get; set; }

        void CriarRegistro0000();

        IRegistro9999 Registro9999 { get; set; }

        void CriarRegistro9999();
    }
}
