/*
 * Declares a record whose only field is a long: the ordering number of a cancelled document,
 * written as field 1.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    public interface IRegistroC310 : IRegistro
    {
        /// <summary>
        /// Número de ordenação do documento cancelado
        /// </summary>
        [Field(1)]
        long NUM_DOC_CANC { get; set; }
    }
}
