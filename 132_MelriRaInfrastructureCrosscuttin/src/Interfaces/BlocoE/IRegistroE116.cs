using MelriRa.Infrastructure.Crosscutting.Attributes;
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// Obligation to be paid under E110. IND_PROC is nullable and left blank when there is no
    /// process. MES_REF holds a full date, and only its month and year are meant for the line.
    /// </summary>
    public interface IRegistroE116 : IRegistro
    {
        /// <summary>
        /// Código de Receita referente à Obrigação, a ser utilizado na guia de arrecadação.
        /// </summary>
        [Ordem(2)]
        int COD_OR { get; set; }

        /// <summary>
        /// Valor da Obrigação a Recolher
        /// </summary>
        [Ordem(3)]
        decimal VL_OR { get; set; }

        /// <summary>
        /// Data de Vencimento da Obrigação
        /// </summary>
        [Ordem(4)]
        DateTime DT_VCTO { get; set; }

        /// <summary>
        /// Campo a ser preenchido de acordo com o manual de orientação do Documento de Arrecadação da obrigação.
        /// </summary>
        [Ordem(5)]
        string COD_REC { get; set; }

        /// <summary>
        /// Número do processo ou auto de infração ao qual a obrigação estiver vinculada, se houver.
        /// </summary>
        [Ordem(6)]
        string NUM_PROC { get; set; }

        /// <summary>
        /// Indicador da origem do processo
        /// </summary>
        [Ordem(7)]
        OrigemDoProcesso? IND_PROC { get; set; }

        /// <summary>
        /// Descrição resumida do processo que embasou o lançamento.
        /// </summary>
        [Ordem(8)]
        string PROC { get; set; }

        /// <summary>
        /// Descrição complementar do código de receita.
        /// </summary>
        [Ordem(9)]
        string TXT_COMPL { get; set; }

        /// <summary>
        /// Mês de referência. Formato "MMAAAA".
        /// </summary>
        [Ordem(10)]
        DateTime MES_REF { get; set; }
    }
}
