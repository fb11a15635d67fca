using MelriRa.Infrastructure.Crosscutting.File;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// COFINS adjustment, with the same shape as M220. An unset DT_REF holds DateTime.MinValue.
    /// </summary>
    public interface IRegistroM620 : IRegistro
    {
        /// <summary>
        /// Indicador da origem do ajuste(0 – Ajuste da Contribuição para o PIS; 1 – Ajuste da Contribuição para COFINS)
        /// </summary>
        int IND_AJ { get; set; }
        /// <summary>
        /// Valor do Ajuste da Contribuição conforme o Código 
        /// </summary>
        decimal VL_AJ { get; set; }
        /// <summary>
        /// Código da Informação complementar do Ajuste do PIS/PASEP (Tabela 4.3.10).
        /// </summary>
        string COD_AJ { get; set; }
        /// <summary>
        /// Número do documento originário do ajuste
        /// </summary>
        string NUM_DOC { get; set; }
        /// <summary>
        /// Descrição do Ajuste
        /// </summary>
        string DESCR_AJ { get; set; }
        /// <summary>
        /// Data do Documento de arrecadação ou decisão administrativa (formato DDMMAAAA).
        /// </summary>
        DateTime DT_REF { get; set; }
        /// <summary>
        /// Lista de Registros .
        /// </summary>
        List<IRegistroM620> RegistroM620 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M620
        /// </summary>
        /// <returns></returns>
        IRegistroM620 CriarRegistroM620();
        /// <summary>
        /// Adiciona uma nova instância de Registro M620 a lista de Registros M620
        /// </summary>
        /// <param name="registroM620"></param>
        void AdicionarRegistroM620(IRegistroM620 registroM620);
    }
}
