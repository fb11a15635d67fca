/*
 * Gives the CPF number text, or an empty string rather than null when the document is the null
 * object.
 */
using System;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class CpfProjection
    {
        public static string Morfar(this Cpf cpf, bool tipoFisica)
        {
            return !cpf.Is<CpfNull>()
                ? cpf.Numero
                : String.Empty;
        }
    }
}
