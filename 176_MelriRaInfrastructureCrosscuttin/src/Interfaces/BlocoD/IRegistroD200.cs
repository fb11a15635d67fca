using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// Consolidated record for a range of documents from NUM_DOC_INI to NUM_DOC_FIN, kept as 64-bit
    /// numbers. Its values are non-nullable, so an unset total reads 0 rather than empty. Its PIS
    /// and COFINS breakdowns live in the D201 and D205 lists.
    /// </summary>
    public interface IRegistroD200 : IRegistro
    {
        /// <summary>
        /// Código do modelo do documento
        /// </summary>
        string COD_MOD { get; set; }
        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.3
        /// </summary>
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }
        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        string SER { get; set; }
        /// <summary>
        /// Subsérie do documento fiscal
        /// </summary>
        int SUB { get; set; }
        /// <summary>
        /// Número do documento fiscal inicial
        /// </summary>
        Int64 NUM_DOC_INI { get; set; }
        /// <summary>
        /// Número do documento fiscal final
        /// </summary>
        Int64 NUM_DOC_FIN { get; set; }
        /// <summary>
        /// Código fiscal de operação e prestação
        /// </summary>
        int CFOP { get; set; }
        /// <summary>
        /// Data do Documento Fiscal Consolidado
        /// </summary>
        DateTime DT_REF { get; set; }
        /// <summary>
        /// Valor total do documento fiscal
        /// </summary>
        decimal VL_DOC { get; set; }
        /// <summary>
        /// Valor total dos descontos
        /// </summary>
        decimal VL_DESC { get; set; }
        /// <summary>
        /// Lista de Registros D201.
        /// </summary>
        System.Collections.Generic.List<IRegistroD201> RegistroD201 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro D201
        /// </summary>
        /// <returns></returns>
        IRegistroD201 CriarRegistroD201();
        /// <summary>
        /// Adiciona uma nova instância de Registro D201 a lista de Registros D201
        /// </summary>
        /// <param name="registroD201"></param>
        void AdicionarRegistroD201(IRegistroD201 registroD201);
        /// <summary>
        /// Lista de Registros D205.
        /// </summary>
        System.Collections.Generic.List<IRegistroD205> RegistroD205 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro D205
        /// </summary>
        /// <returns></returns>
        IRegistroD205 CriarRegistroD205();
        /// <summary>
        /// Adiciona uma nova instância de Registro D205 a lista de Registros D205
        /// </summary>
        /// <param name="registroD205"></param>
        void AdicionarRegistroD205(IRegistroD205 registroD205);
    }
}
