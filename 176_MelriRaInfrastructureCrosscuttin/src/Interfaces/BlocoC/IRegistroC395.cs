using MelriRa.Infrastructure.Crosscutting.File;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C395: resumo diário da emissão de documentos fiscal em formulários contínuos (Código 06).
    /// </summary>
    public interface IRegistroC395 : IRegistro
    {
        /// <summary>
        ///  02 - COD_MOD C 2 - N Código do modelo de documento fiscal, conforme a Tabela 4.1.1.
        /// </summary>
        string COD_MOD { get; set; }

        /// <summary>
        /// 03 - COD_PART C 06 N Código do participante-cliente. Se não identificado, informar COD_PART = 9999999.
        /// </summary>
        string COD_PART { get; set; }

        /// <summary>
        /// 04 - SER N - - N Série
        /// </summary>
        string SER { get; set; }

        /// <summary>
        /// 05 - SUB_SER N - - N Sub_Série
        /// </summary>
        string SUB_SER { get; set; }

        /// <summary>
        /// 06 - NUM_DOC N - 1-6 N Número do documento
        /// </summary>
        long NUM_DOC { get; set; }

        /// <summary>
        /// 07 - DT_DOC N 8 - N Data da emissão do (s) documento (s), no formato DDMMAAAA.
        /// </summary>
        DateTime DT_DOC { get; set; }

        /// <summary>
        /// 08 - VL_DOC N - - N Valor total dos documentos
        /// </summary>
        decimal VL_DOC { get; set; }

        /// <summary>
        /// Item records of this code 06 summary. Each item has a required NAT_BC_CRED field.
        /// </summary>
        List<IRegistroC396> RegistroC396 { get; set; }

        /// <summary>
        /// Returns a new item record. Its signature does not say whether the record is also added
        /// to RegistroC396.
        /// </summary>
        IRegistroC396 CriarRegistroC396();

        /// <summary>
        /// Appends an item record to RegistroC396.
        /// </summary>
        void AdicionarRegistroC396(IRegistroC396 registroC396);
    }
}
