using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF
{
    /// <summary>
    /// Other operation that generates a contribution or a credit, with PIS and COFINS in one line.
    /// DT_OPER and VL_OPER are non-nullable and read DateTime.MinValue and 0 when unset.
    /// NAT_BC_CRED and IND_ORIG_CRED are non-nullable enums, so they always carry some value even
    /// for debit operations.
    /// </summary>
    public interface IRegistroF100 : IRegistro
    {
        /// <summary>
        /// Indicador do tipo de operação (Sfit de Acordo com Fato Gerador)
        /// </summary>
        TipoDeOperacaoRegistroF100 IND_OPER { get; set; }
        /// <summary>
        /// Código do participante (campo 02 do Registro 0150)
        /// </summary>
        string COD_PART { get; set; }
        /// <summary>
        /// Código do item (campo 02 do Registro 0200), quando aplicável
        /// </summary>
        string COD_ITEM { get; set; }
        /// <summary>
        /// Data da geração do documento/entrada, saída/prestação do serviço/fato gerador ou disponibilidade/aquisição do crédito.
        /// </summary>
        DateTime DT_OPER { get; set; }
        /// <summary>
        /// Valor da saída/prestação do serviço/fato gerador ou da aquisição do crédito.
        /// </summary>
        decimal VL_OPER { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao PIS
        /// </summary>
        int CST_PIS { get; set; }
        /// <summary>
        /// Valor da Base de Cálculo do PIS
        /// </summary>
        System.Nullable<decimal> VL_BC_PIS { get; set; }
        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// </summary>
        System.Nullable<decimal> ALIQ_PIS { get; set; }
        /// <summary>
        /// Valor do PIS
        /// </summary>
        System.Nullable<decimal> VL_PIS { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao COFINS
        /// </summary>
        int CST_COFINS { get; set; }
        /// <summary>
        /// Valor da Base de Cálculo do COFINS
        /// </summary>
        System.Nullable<decimal> VL_BC_COFINS { get; set; }
        /// <summary>
        /// Alíquota do COFINS (em percentual)
        /// </summary>
        System.Nullable<decimal> ALIQ_COFINS { get; set; }
        /// <summary>
        /// Valor do COFINS
        /// </summary>
        System.Nullable<decimal> VL_COFINS { get; set; }
        /// <summary>
        /// Código da Base de Cálculo do Crédito - PIS/COFINS
        /// </summary>
        CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }
        /// <summary>
        /// Indicador da origem do crédito
        /// </summary>
        OrigemDoCredito IND_ORIG_CRED { get; set; }
        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }
        /// <summary>
        /// Código do Centro de Custo
        /// </summary>
        string COD_CCUS { get; set; }
        /// <summary>
        /// Descrição do documento ou operação geradora da exportação
        /// </summary>
        string DESC_DOC_OPER { get; set; }
    }
}
