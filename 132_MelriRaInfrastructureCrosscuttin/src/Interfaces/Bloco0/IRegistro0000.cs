/*
 * Contracts for the 0000 header record. IRegistro0000 carries the header fields and owns a child
 * 0001 created through CriarRegistro0001. IRegistro0000Factory repeats the same fields and the
 * 0001 child, but it does not extend IRegistro and has no create method. Its COD_MUN is a plain
 * int, so an implementation of it cannot represent a missing municipality code.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0000 : IRegistro
    {
        string COD_VER { get; set; }

        string COD_FIN { get; set; }

        DateTime DT_INI { get; set; }

        DateTime DT_FIN { get; set; }

        string NOME { get; set; }

        string CNPJ { get; set; }

        string CPF { get; set; }

        string UF { get; set; }

        string IE { get; set; }

        /// <summary>
        /// Nullable here, so a header can leave the municipality code empty.
        /// </summary>
        int? COD_MUN { get; set; }

        string IM { get; set; }

        string SUFRAMA { get; set; }

        string IND_PERFIL { get; set; }

        AtividadePreponderanteSpedFiscal IND_ATIV { get; set; }

        /// <summary>
        /// Child record under the header, populated by CriarRegistro0001.
        /// </summary>
        IRegistro0001 Registro0001 { get; set; }

        void CriarRegistro0001();
    }



    public interface IRegistro0000Factory
    {
        string COD_VER { get; set; }

        string COD_FIN { get; set; }

        DateTime DT_INI { get; set; }

        DateTime DT_FIN { get; set; }

        string NOME { get; set; }

        string CNPJ { get; set; }

        string CPF { get; set; }

        string UF { get; set; }

        string IE { get; set; }

        /// <summary>
        /// Unlike IRegistro0000.COD_MUN, this is non-nullable and defaults to 0.
        /// </summary>
        int COD_MUN { get; set; }

        string IM { get; set; }

        string SUFRAMA { get; set; }

        string IND_PERFIL { get; set; }

        AtividadePreponderanteSpedFiscal IND_ATIV { get; set; }

        IRegistro0001 Registro0001 { get; set; }
    }
}
