using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    /// <summary>
    /// Nota fiscal de serviço de comunicação (modelo 21).
    /// </summary>
    public interface IRegistroD500 : IRegistro
    {
        /// <summary>
        /// Indicador do tipo de operação.
        /// </summary>
        [Ordem(2)]
        TipoDeOperacao IND_OPER { get; set; }

        /// <summary>
        /// Indicador do emitente do DF.
        /// </summary>
        [Ordem(3)]
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// Código do participante (COD_PART da tabela 0150): - do adquirente, no caso de entrada; - do prestador, no caso de saída
        /// </summary>
        [Ordem(4)]
        string COD_PART { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.01.
        /// </summary>
        [Ordem(5)]
        string COD_MOD { get; set; }

        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.2.
        /// </summary>
        [Ordem(6)]
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        [Ordem(7)]
        string SER { get; set; }

        /// <summary>
        /// Subsérie do documento fiscal
        /// </summary>
        [Ordem(8)]
        string SUB { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        [Ordem(9)]
        long NUM_DOC { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        [Ordem(10)]
        DateTime DT_DOC { get; set; }

        /// <summary>
        /// Data da entrada ou da saída
        /// </summary>
        [Ordem(11)]
        DateTime DT_A_P { get; set; }

        /// <summary>
        /// Valor total do documento fiscal.
        /// </summary>
        [Ordem(12)]
        decimal VL_DOC { get; set; }

        /// <summary>
        /// Valor do desconto.
        /// </summary>
        [Ordem(13)]
        decimal? VL_DESC { get; set; }

        /// <summary>
        /// Valor total da prestação de serviço (soma do campo VL_SERV do registro D590)
        /// </summary>
        [Ordem(14)]
        decimal VL_SERV { get; set; }

        /// <summary>
        /// Valor total da prestação de serviço não-tributado pelo ICMS (soma do campo VL_SERV do registro D590 com CST_ICMS = “40”, “41”, “50”, “51”)
        /// </summary>
        [Ordem(15)]
        decimal? VL_SERV_NT { get; set; }

        /// <summary>
        /// Valor cobrado em nome de terceiros.
        /// </summary>
        [Ordem(16)]
        decimal? VL_TERC { get; set; }

        /// <summary>
        /// Valor de despesas acessórias indicadas no documento fiscal.
        /// </summary>
        [Ordem(17)]
        decimal? VL_DA { get; set; }

        /// <summary>
        /// Valor do ICMS incluído no valor total da prestação de serviço (soma do campo VL_BC_ICMS do registro D590)
        /// </summary>
        [Ordem(18)]
        decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// Valor do ICMS incluído no valor total da prestação de serviço (soma do campo VL_ICMS do registro D590)
        /// </summary>
        [Ordem(19)]
        decimal? VL_ICMS { get; set; }

        /// <summary>
        /// Código da informação complementar (tabela 4.5.1) value do campo 02 do registro 0460;
        /// </summary>
        [Ordem(20)]
        string COD_INF { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        [Ordem(21)]
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// Valor do COFINS
        /// </summary>
        [Ordem(22)]
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        [Ordem(23)]
        string COD_CTA { get; set; }

        /// <summary>
        /// Tipo de Assinante (Código definido na Tabela 4.5.1)
        /// </summary>
        [Ordem(24)]
        TipoDeAssinante TP_ASSINANTE { get; set; }

        /// <summary>
        /// Consolidação da prestação do serviço de comunicação por item, CFOP, alíquota do ICMS e por UF.
        /// </summary>
        [Ordem(25)]
        List<IRegistroD590> RegistroD590 { get; set; }

        /// <summary>
        /// Creates a D590 child. Call AdicionarRegistroD590 to place it in RegistroD590.
        /// </summary>
        IRegistroD590 CriarRegistroD590();

        /// <summary>
        /// Adds one analytic line. The D500 totals VL_SERV, VL_BC_ICMS and VL_ICMS are described as
        /// sums over these lines, so they need to be kept in step when lines are added. For
        /// example, two D590 lines with VL_SERV 100.00 and 50.00 give a D500 VL_SERV of 150.00.
        /// </summary>
        void AdicionarRegistroD590(IRegistroD590 registroD590);
    }
}
