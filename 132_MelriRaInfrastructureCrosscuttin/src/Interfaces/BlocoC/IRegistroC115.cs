/*
 * Declares leaf record C115: an IND_CARGA of type TipoDeTransporte and two parallel groups, one
 * suffixed COL and one ENTG. Each group has CNPJ, IE and CPF strings and a nullable Int32 COD_MUN
 * that may stay empty.
 */
using System;
using Enum = MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    public interface IRegistroC115 : File.IRegistro
    {
        Types.TipoDeTransporte IND_CARGA { get; set; }
        String CNPJ_COL { get; set; }
        String IE_COL { get; set; }
        String CPF_COL { get; set; }
        Int32? COD_MUN_COL { get; set; }

        String CNPJ_ENTG { get; set; }
        String IE_ENTG { get; set; }
        String CPF_ENTG { get; set; }
        Int32? COD_MUN_ENTG { get; set; }
    }
}
