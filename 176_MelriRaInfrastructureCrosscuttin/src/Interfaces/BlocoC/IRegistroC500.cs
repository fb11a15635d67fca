using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C500: nota fiscal/conta de energia elétrica (código 06), nota fiscal/conta de fornecimento d’água canalizada (código 29) e nota fiscal conta de fornecimento de gás (código28).
    /// </summary>
    public interface IRegistroC500 : IRegistro
    {
        /// <summary>
        /// 02 - COD_PART C 06 N Código do participante (campo 02 do Registro 0150): o tomador do serviço, o destinatário da mercadoria ou outro documento equivalente.
        /// </summary>
        string COD_PART { get; set; }

        /// <summary>
        /// 03 - COD_MOD C 2 - N Código do modelo do documento fiscal, conforme a Tabela 4.1.1.
        /// </summary>
        string COD_MOD { get; set; }

        /// <summary>
        /// 04 - COD_SIT N 02 - N Código da situação do documento fiscal, conforme a Tabela 4.1.2.
        /// </summary>
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        /// <summary>
        /// 05 - SER C - 03 - OS Série do documento fiscal.
        /// </summary>
        string SER { get; set; }

        /// <summary>
        /// 06 - SUB C - 03 - OS Subsérie do documento fiscal.
        /// </summary>
        string SUB { get; set; }

        /// <summary>
        /// 07 - NUM_DOC N - - N Número do documento fiscal registrado no código de modelo constante na Tabela 4.1.1.
        /// </summary>
        long NUM_DOC { get; set; }

        /// <summary>
        /// 08 - DT_DOC N 8 - N Data da emissão do documento fiscal, formato DDMMAAAA.
        /// </summary>
        DateTime DT_DOC { get; set; }       
        
        /// <summary>
        /// 09 - DT_ENT N 8 - N Data da entrada ou da saída, formato DDMMAAAA.
        /// </summary>
        DateTime? DT_ENT { get; set; }

        /// <summary>
        /// 10 - VL_DOC N - - N Valor total do documento fiscal.
        /// </summary>
        decimal VL_DOC { get; set; }

        /// <summary>
        /// 11 - VL_ICMS N - - OC Valor total do ICMS.
        /// </summary>
        decimal? VL_ICMS { get; set; }

        /// <summary>
        /// 12 - COD_INF C - 6 - OC Código da informação complementar, conforme Tabela 4.3.12 (campo 06 do Registro 0450).
        /// </summary>
        string COD_INF { get; set; }

        /// <summary>
        /// 13 - VL_PIS N - - OC Valor do PIS.
        /// </summary>
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// 14 - VL_COFINS N - - OC Valor do COFINS.
        /// </summary>
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// 15 - CHV_DOCe C 04 OC Chave D-e
        /// </summary>
        string CHV_DOCe { get; set; }

        /// <summary>
        /// PIS breakdown records of this utility invoice. In these records the base, the rate and
        /// the value are all required.
        /// </summary>
        List<IRegistroC501> RegistroC501 { get; set; }
        
        /// <summary>
        /// Returns a new PIS breakdown record. Its signature does not say whether the record is
        /// also added to RegistroC501.
        /// </summary>
        IRegistroC501 CriarRegistroC501();
        
        /// <summary>
        /// Appends a PIS breakdown record to RegistroC501.
        /// </summary>
        void AdicionarRegistroC501(IRegistroC501 registroC501);

        /// <summary>
        /// COFINS breakdown records of this utility invoice. These mirror RegistroC501 field for
        /// field.
        /// </summary>
        List<IRegistroC505> RegistroC505 { get; set; }
        
        /// <summary>
        /// Returns a new COFINS breakdown record.
        /// </summary>
        IRegistroC505 CriarRegistroC505();
        
        /// <summary>
        /// Appends a COFINS breakdown record to RegistroC505.
        /// </summary>
        void AdicionarRegistroC505(IRegistroC505 registroC505);
    }
}
