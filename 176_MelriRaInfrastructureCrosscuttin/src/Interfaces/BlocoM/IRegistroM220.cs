using MelriRa.Infrastructure.Crosscutting.File;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// Adjustment to the contribution. IND_AJ is a plain int whose comment lists 0 and 1. DT_REF is
    /// non-nullable, so an adjustment created without a date holds DateTime.MinValue.
    /// </summary>
    public interface IRegistroM220 : IRegistro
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
        /// Código da Informação complementar do Ajuste do PIS/PASEP (Tabela 4.3.9).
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
        List<IRegistroM220> RegistroM220 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M220
        /// </summary>
        /// <returns></returns>
        IRegistroM220 CriarRegistroM220();
        /// <summary>
        /// Adiciona uma nova instância de Registro M220 a lista de Registros M220
        /// </summary>
        /// <param name="registroM220"></param>
        void AdicionarRegistroM220(IRegistroM220 registroM220);
    }
}
