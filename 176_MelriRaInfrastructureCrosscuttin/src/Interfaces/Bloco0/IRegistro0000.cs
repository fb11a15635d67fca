/*
 * Contract for the 0000 record: text, date, int and enum-typed header fields, where only
 * IND_SIT_ESP is nullable, plus a single 0001 child that CriarRegistro0001 supplies.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0000 : IRegistro
    {
        string COD_VER { get; set; }
        Finalidade TIPO_ESCRIT { get; set; }
        IndicadorDeSituacaoEspecial? IND_SIT_ESP { get; set; }
        string NUM_REC_ANTERIOR { get; set; }
        DateTime DT_INI { get; set; }
        DateTime DT_FIN { get; set; }
        string NOME { get; set; }
        string CNPJ { get; set; }
        string UF { get; set; }
        int COD_MUN { get; set; }
        string SUFRAMA { get; set; }
        IndicadorNaturezaPessoaJuridica IND_NAT_PJ { get; set; }
        AtividadePreponderante IND_ATIV { get; set; }

        /// <summary>
        /// Holds exactly one 0001 child; there is no list or Adicionar method for it.
        /// </summary>
        IRegistro0001 Registro0001 { get; set; }
        void CriarRegistro0001();
    }
}
