using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// Header record for a transport document, owning two child lists. D101 lines carry the PIS
    /// side of each item and D105 lines carry the COFINS side. Most values are nullable, so an
    /// unset field stays null rather than zero. Whatever writes the record has to tell an empty
    /// field apart from a real 0.00.
    /// </summary>
    public interface IRegistroD100 : IRegistro
    {
        /// <summary>
        /// Indicador do tipo de operação:
        /// 0- Aquisição;
        /// 1 - Prestação 
        /// </summary>
        TipoDeOperacao IND_OPER { get; set; }
        /// <summary>
        /// Indicador do emitente do documento fiscal:0 – Emissão própria 1 – Terceiro(escrituração pelo adquirente)
        /// </summary>
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }
        /// <summary>
        /// Código do participante (campo 02 do Registro 0150):
        /// prestador no caso de ser Tipo de Operação (IND_OPER = “0”) ou do tomador no caso de prestação de serviço (IND_OPER = “1”)
        /// </summary>
        string COD_PART { get; set; }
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
        string SUB { get; set; }
        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        int NUM_DOC { get; set; }
        /// <summary>
        /// Chave do Conhecimento de Transporte Eletrônico
        /// </summary>
        string CHV_CTE { get; set; }
        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        System.Nullable<System.DateTime> DT_DOC { get; set; }
        /// <summary>
        /// Data da entrada/aquisição ou da saída/prestação do serviço
        /// </summary>
        System.Nullable<System.DateTime> DT_A_P { get; set; }
        /// <summary>
        /// Indicador do tipo de Conhecimento de Transporte Eletrônico
        /// </summary>
        System.Nullable<TipoCte> TP_CTe { get; set; }
        /// <summary>
        /// Chave do Conhecimento de Transporte Eletrônico de referência
        /// </summary>
        string CHV_CTE_REF { get; set; }
        /// <summary>
        /// Valor total do documento fiscal
        /// </summary>
        System.Nullable<decimal> VL_DOC { get; set; }
        /// <summary>
        /// Valor total dos descontos
        /// </summary>
        System.Nullable<decimal> VL_DESC { get; set; }
        /// <summary>
        /// Tipo do Frete:
        /// 1- FOB, 2- CIF, 9- Sem Cobrança do Frete
        /// </summary>
        System.Nullable<ModalidadeFrete> IND_FRT { get; set; }
        /// <summary>
        /// Valor da prestação de serviço: Valor do serviço de transporte. Na hipótese de emissão de CT-e globalizado, informar o valor total dos CT-es de ressarcimento
        /// </summary>
        System.Nullable<decimal> VL_SERV { get; set; }
        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        System.Nullable<decimal> VL_BC_ICMS { get; set; }
        /// <summary>
        /// Valor total do ICMS
        /// </summary>
        System.Nullable<decimal> VL_ICMS { get; set; }
        /// <summary>
        /// Valor não-tributado (especificamente em relação ao PIS/COFINS s o valor correspondente aos serviços não-tributados de ICMS)
        /// </summary>
        System.Nullable<decimal> VL_NT { get; set; }
        /// <summary>
        /// Código da informação complementar do documento fiscal
        /// </summary>
        string COD_INF { get; set; }
        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }
        /// <summary>
        /// Lista de Registros D101.
        /// </summary>
        System.Collections.Generic.List<IRegistroD101> RegistroD101 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro D101
        /// </summary>
        /// <returns></returns>
        IRegistroD101 CriarRegistroD101();
        /// <summary>
        /// Adiciona uma nova instância de Registro D101 a lista de Registros D101
        /// </summary>
        /// <param name="registroD101"></param>
        void AdicionarRegistroD101(IRegistroD101 registroD101);
        /// <summary>
        /// Lista de Registros D105.
        /// </summary>
        System.Collections.Generic.List<IRegistroD105> RegistroD105 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro D105
        /// </summary>
        /// <returns></returns>
        IRegistroD105 CriarRegistroD105();
        /// <summary>
        /// Adiciona uma nova instância de Registro D105 a lista de Registros D105
        /// </summary>
        /// <param name="registroD105"></param>
        void AdicionarRegistroD105(IRegistroD105 registroD105);
    }
}
