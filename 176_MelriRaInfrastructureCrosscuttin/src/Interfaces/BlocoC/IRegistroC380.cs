using MelriRa.Infrastructure.Crosscutting.File;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C380: resumo diário das notas fiscais de venda a consumidor (código 02)
    /// </summary>
    public interface IRegistroC380 : IRegistro
    {
        /// <summary>
        /// 02 - COD_MOD C 2 - N Código do modelo de documento fiscal, conforme a Tabela
        /// 4.1.1.
        /// </summary>
        string COD_MOD { get; set; }

        /// <summary>
        /// 03 - DT_DOC_INI N 8 - N Data de emissão do primeiro documento, no formato DDMMAAAA.
        /// </summary>
        DateTime DT_DOC_INI { get; set; }

        /// <summary>
        /// 04 - DT_DOC_FIN N 8 - N Data de emissão do último documento, no formato DDMMAAAA.
        /// </summary>
        DateTime DT_DOC_FIN { get; set; }

        /// <summary>
        /// 05 - NUM_DOC_INI N - - N/A Número do primeiro documento.
        /// </summary>
        long? NUM_DOC_INI { get; set; }

        /// <summary>
        /// 06 - NUM_DOC_FIN N - - N/A Número do último documento.
        /// </summary>
        long? NUM_DOC_FIN { get; set; }

        /// <summary>
        /// 07 - VL_DOC N - - N Valor total dos documentos.
        /// </summary>
        decimal VL_DOC { get; set; }

        /// <summary>
        /// 08 - VL_DOC_CANC N - - N Valor total dos documentos cancelados.
        /// </summary>
        decimal VL_DOC_CANC { get; set; }

        /// <summary>
        /// PIS revenue breakdown records of this daily summary. RegistroC385 is the matching list
        /// for COFINS.
        /// </summary>
        List<IRegistroC381> RegistroC381 { get; set; }

        /// <summary>
        /// Returns a new PIS breakdown record.
        /// </summary>
        IRegistroC381 CriarRegistroC381();

        /// <summary>
        /// Appends a PIS breakdown record to RegistroC381.
        /// </summary>
        void AdicionarRegistroC381(IRegistroC381 registroC381);

        /// <summary>
        /// COFINS revenue breakdown records of this daily summary. RegistroC381 is the matching
        /// list for PIS.
        /// </summary>
        List<IRegistroC385> RegistroC385{ get; set; }
        
        /// <summary>
        /// Returns a new COFINS breakdown record.
        /// </summary>
        IRegistroC385 CriarRegistroC385();
        
        /// <summary>
        /// Appends a COFINS breakdown record to RegistroC385.
        /// </summary>
        void AdicionarRegistroC385(IRegistroC385 registroC385);
    }
}
