/*
 * Declares record B020: operation and issuer indicators, document identifiers and ISS amounts,
 * plus a list of B025 children. From DT_DOC onward every value field is nullable, so any of them
 * can be left empty. NUM_DOC and the enum indicators, by contrast, always hold a value.
 */
using System;
using System.Collections.Generic;
using Enum = MelriRa.Infrastructure.Crosscutting.Enum;
using Interfaces = MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB020 : File.IRegistro
    {
        Enum.TipoDeOperacao IND_OPER { get; set; }
        Crosscutting.Interfaces.EmitenteDoDocumentoFiscal IND_EMIT { get; set; }
        String COD_PART { get; set; }                                                       // REGISTRO 0150.COD_PART
        String COD_MOD { get; set; }
        Crosscutting.Interfaces.SituacaoDoDocumentoFiscal COD_SIT { get; set; }
        String SER { get; set; }
        Int64 NUM_DOC { get; set; }
        String CHV_NFE { get; set; }

        DateTime? DT_DOC { get; set; }
        /// <summary>
        /// An Int32 keeps no leading zeros, so a code such as 0012345 is stored as 12345.
        /// </summary>
        Int32? COD_MUN_SERV { get; set; }
        Decimal? VL_CONT { get; set; }
        Decimal? VL_MAT_TERC { get; set; }
        Decimal? VL_SUB { get; set; }
        Decimal? VL_ISNT_ISS { get; set; }
        Decimal? VL_DED_BC { get; set; }
        Decimal? VL_BC_ISS { get; set; }
        Decimal? VL_BC_ISS_RT { get; set; }
        Decimal? VL_ISS_RT { get; set; }
        Decimal? VL_ISS { get; set; }
        String COD_INF_OBS { get; set; }                                                    // REGISTRO 0460.COD_OBS

        List<IRegistroB025> RegistroB025 { get; set; }

        /// <summary>
        /// Returns the created B025 so the caller can fill its amounts.
        /// </summary>
        IRegistroB025 CriarRegistroB025();
        void AdicionarRegistroB025(IRegistroB025 registroB025);
    }
}
