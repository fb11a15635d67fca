/*
 * Contract for the 0002 record, which holds only a classification value typed by its enum.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0002 : IRegistro
    {
        ClassificacaoContribuintesIPISpedFiscal CLAS_ESTAB_IND { get; set; }
    }
}
