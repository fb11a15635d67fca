/*
 * Contract for a 0150 participant entry. COD_PART is the key that ObterRegistro0150 uses to find
 * it. Each participant owns its own list of 0175 records, built with CriarRegistro0175 and
 * appended with AdicionarRegistro0175.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0150 : IRegistro
    {
        string COD_PART { get; set; }

        string NOME { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 when not assigned.
        /// </summary>
        int COD_PAIS { get; set; }

        string CNPJ { get; set; }

        string CPF { get; set; }

        string IE { get; set; }

        int? COD_MUN { get; set; }

        string SUFRAMA { get; set; }

        string END { get; set; }

        string NUM { get; set; }

        string COMPL { get; set; }

        string BAIRRO { get; set; }

        List<IRegistro0175> Registro0175 { get; set; }

        IRegistro0175 CriarRegistro0175();

        void AdicionarRegistro0175(IRegistro0175 registro0175);
    }
}
