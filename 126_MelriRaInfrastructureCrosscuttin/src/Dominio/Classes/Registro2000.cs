using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Implementação do registro contendo os dados complementares da nota fiscal de serviços de comunicação, fatura de serviços de comunicação, fatura de ergia elétrica (mod. 06) e as notas fiscais de serviços de transportes estadual, interestadual e intermunicipal (exceto ferroviários).
    /// </summary>
    public class Registro2000 : IRegistro
    {
        private Registro2000()
        {
        }

        /// <summary>
        /// Copies every value it receives into the new instance without checking it, so nulls,
        /// zeros and default dates stay as given. The order of parameters must match the argument
        /// list in Build exactly. Many neighbouring parameters share a type (runs of strings and
        /// runs of decimals), so swapping two of them still compiles and silently moves a value
        /// into another field of the exported line.
        /// </summary>
        private Registro2000(string codigoespecie, string inscricaocliente, string codigoacumulador, int cfop, string codigoexclusaodief, string siglaestadocliente, string segmento, long numerodocumento, string serie, long numerodocumentofinal, DateTime datasaida, DateTime dataemissao, decimal valorcontabil, decimal valorexclusaodief, string observacao, string codigomunicipio, ModalidadeFrete modalidadefrete, string cfopestendidose, string codigotransferenciacreditors, string codigoobservacao, string datavistonotastranscreditoicms, string codigoantecipacaotributaria, string fatogeradorcrf, string fatogeradorcosirf, string fatogeradorirrfp, string tiporeceita, decimal valorfrete, decimal valorseguro, decimal valordespesasacessorias, decimal valorprodutos, string valorbasecalculoicmsst, decimal outrassaidas, decimal outrasisentas, decimal saidasisentascupomfiscal, decimal saidasisentasnfmod02, string modelodocumentofiscal, string codigofiscalprestacaoservico, int codigosituacaotributaria, string subserie, string tipotitulo, string identificacaotitulo, string inscricaoestadualcliente, string inscricaomunicipalcliente, string chaveacessonfe, string codigorecolhimentofethab, string responsavelrecolhimentofethab, TipoCte tipocte, string ctereferencia, string codigoinformacaocomplementar, string informacoescomplementares, int cstpiscofins, string naturezareceita, decimal valorservicositenspiscofins, decimal basecalculopiscofins, decimal aliquotapis, decimal aliquotacofins, string quantidadekwh, string cstipi, string tipoassinante, string tipocreditoacumulado, string lancamentoscp, string periodoprestacaoservico, string periodoprestacaoservicodatainicial, string periodoprestacaoservicodatafinal, bool emissaopropria, decimal pedagio, decimal ipi, decimal icmsst, string tiposervicoefdreinf, string tipoatendimento, bool consumidorfinal, IEnumerable<Registro2010> registro2010, IEnumerable<Registro2020> registro2020, IEnumerable<Registro2030> registro2030, IEnumerable<Registro2050> registro2050, IEnumerable<Registro2060> registro2060, IEnumerable<Registro2081> registro2081, IEnumerable<Registro2082> registro2082, IEnumerable<Registro2090> registro2090, IEnumerable<Registro2091> registro2091, IEnumerable<Registro2094> registro2094, IEnumerable<Registro2095> registro2095, IEnumerable<Registro2097> registro2097, IEnumerable<Registro2098> registro2098, IEnumerable<Registro2100> registro2100, IEnumerable<Registro2101> registro2101, IEnumerable<Registro2110> registro2110, IEnumerable<Registro2120> registro2120, IEnumerable<Registro2130> registro2130, IEnumerable<Registro2150> registro2150, IEnumerable<Registro2180> registro2180, IEnumerable<Registro2190> registro2190, IEnumerable<Registro2200> registro2200, IEnumerable<Registro2300> registro2300, IEnumerable<Registro2500> registro2500)
        {
            // Assignments go through the protected setters and backing fields, not through the
            // With methods, so building a copy never calls Build again and cannot recurse.
            CodigoEspecie = codigoespecie;
            InscricaoCliente = inscricaocliente;
            CodigoAcumulador = codigoacumulador;
            Cfop = cfop;
            CodigoExclusaoDief = codigoexclusaodief;
            SiglaEstadoCliente = siglaestadocliente;
            Segmento = segmento;
            NumeroDocumento = numerodocumento;
            Serie = serie;
            NumeroDocumentoFinal = numerodocumentofinal;
            DataSaida = datasaida;
            DataEmissao = dataemissao;
            ValorContabil = valorcontabil;
            ValorExclusaoDief = valorexclusaodief;
            Observacao = observacao;
            CodigoMunicipio = codigomunicipio;
            // Stores the raw enum rather than the letter. The letter is worked out only when
            // ModalidadeFrete is read, so a copy keeps the caller's exact enum value.
            _modalidadeFrete = modalidadefrete;
            CfopEstendidoSE = cfopestendidose;
            CodigoTransferenciaCreditoRS = codigotransferenciacreditors;
            CodigoObservacao = codigoobservacao;
            DataVistoNotasTransCreditoIcms = datavistonotastranscreditoicms;
            CodigoAntecipacaoTributaria = codigoantecipacaotributaria;
            FatoGeradorCrf = fatogeradorcrf;
            FatoGeradorCosirf = fatogeradorcosirf;
            FatoGeradorIrrfp = fatogeradorirrfp;
            TipoReceita = tiporeceita;
            ValorFrete = valorfrete;
            ValorSeguro = valorseguro;
            ValorDespesasAcessorias = valordespesasacessorias;
            ValorProdutos = valorprodutos;
            ValorBaseCalculoIcmsSt = valorbasecalculoicmsst;
            OutrasSaidas = outrassaidas;
            OutrasIsentas = outrasisentas;
            SaidasIsentasCupomFiscal = saidasisentascupomfiscal;
            SaidasIsentasNFMod02 = saidasisentasnfmod02;
            // Stores the model as text. The numeric code written to the line comes from
            // CodigoModeloDocumentoFiscal, which converts this text every time it is read.
            _modelo = modelodocumentofiscal;
            CodigoFiscalPrestacaoServico = codigofiscalprestacaoservico;
            CodigoSituacaoTributaria = codigosituacaotributaria;
            Subserie = subserie;
            TipoTitulo = tipotitulo;
            IdentificacaoTitulo = identificacaotitulo;
            InscricaoEstadualCliente = inscricaoestadualcliente;
            InscricaoMunicipalCliente = inscricaomunicipalcliente;
            ChaveAcessoNFe = chaveacessonfe;
            CodigoRecolhimentoFethab = codigorecolhimentofethab;
            ResponsavelRecolhimentoFethab = responsavelrecolhimentofethab;
            TipoCte = tipocte;
            CteReferencia = ctereferencia;
            CodigoInformacaoComplementar = codigoinformacaocomplementar;
            InformacoesComplementares = informacoescomplementares;
            CstPisCofins = cstpiscofins;
            NaturezaReceita = naturezareceita;
            ValorServicosItensPisCofins = valorservicositenspiscofins;
            BaseCalculoPisCofins = basecalculopiscofins;
            AliquotaPis = aliquotapis;
            AliquotaCofins = aliquotacofins;
            QuantidadeKwh = quantidadekwh;
            CstIpi = cstipi;
            TipoAssinante = tipoassinante;
            TipoCreditoAcumulado = tipocreditoacumulado;
            LancamentoScp = lancamentoscp;
            PeriodoPrestacaoServico = periodoprestacaoservico;
            PeriodoPrestacaoServicoDataInicial = periodoprestacaoservicodatainicial;
            PeriodoPrestacaoServicoDataFinal = periodoprestacaoservicodatafinal;
            // Stores the flag, not the "P"/"T" letter that Emitente derives from it.
            _emissaoPropria = emissaopropria;
            Pedagio = pedagio;
            Ipi = ipi;
            IcmsST = icmsst;
            TipoServicoEfdReinf = tiposervicoefdreinf;
            TipoAtendimento = tipoatendimento;
            // Stores the flag, not the 1/0 that ConsumidorFinal derives from it.
            _consumidorFinal = consumidorfinal;
            // The sub-record sequences are stored as the same references the caller passed.
            // Nothing here enumerates or copies them, so a lazy sequence stays lazy. A list
            // changed later by the caller is seen by every instance that holds it.
            Registro2010 = registro2010;
            Registro2020 = registro2020;
            Registro2030 = registro2030;
            Registro2050 = registro2050;
            Registro2060 = registro2060;
            Registro2081 = registro2081;
            Registro2082 = registro2082;
            Registro2090 = registro2090;
            Registro2091 = registro2091;
            Registro2094 = registro2094;
            Registro2095 = registro2095;
            Registro2097 = registro2097;
            Registro2098 = registro2098;
            Registro2100 = registro2100;
            Registro2101 = registro2101;
            Registro2110 = registro2110;
            Registro2120 = registro2120;
            Registro2130 = registro2130;
            Registro2150 = registro2150;
            Registro2180 = registro2180;
            Registro2190 = registro2190;
            Registro2200 = registro2200;
            Registro2300 = registro2300;
            Registro2500 = registro2500;
        }

        /// <summary>
        /// Identifica o tipo de dado do registro (Fixo : "2000").
        /// </summary>
        public string Tipo { get { return "2000"; } }

        /// <summary>
        /// Espécie (modelo) da nota fiscal.
        /// </summary>
        public string CodigoEspecie { get; protected set; }

        /// <summary>
        /// Número do CPF, CNPJ do destinatário ou inscrição municipal utilizada na escrita fiscal.
        /// </summary>
        public string InscricaoCliente { get; protected set; }

        /// <summary>
        /// Código do acumulador.
        /// </summary>
        public string CodigoAcumulador { get; protected set; }

        /// <summary>
        /// Código Fiscal de Operação e Prestação.
        /// </summary>
        public int Cfop { get; protected set; }

        /// <summary>
        /// Código de exclusão para Documento Auxiliar (DIEF).
        /// </summary>
        public string CodigoExclusaoDief { get; protected set; }

        /// <summary>
        /// Estado que a mercadoria circulou.
        /// </summary>
        public string SiglaEstadoCliente { get; protected set; }

        /// <summary>
        /// Segmento (código da atividade exercida pelo destinatário no mês en questão.).
        /// </summary>
        public string Segmento { get; protected set; }

        /// <summary>
        /// Número da nota fiscal.
        /// </summary>
        public long NumeroDocumento { get; protected set; }

        /// <summary>
        /// Série da nota fiscal.
        /// </summary>
        /// <remarks>Caso o documento possua mais de uma serie, concatenar as mesmas como uma unica, separando-as com espaço "Ex.: 1 2 3".</remarks>
        public string Serie { get; protected set; }

        /// <summary>
        /// Número da nota fiscal final, quando emissão em série.
        /// </summary>
        /// <remarks>(Ver observação e exceção dos registros 2081 e 2082).</remarks>
        public long NumeroDocumentoFinal { get; protected set; }

        /// <summary>
        /// Data da saída da mercadoria.
        /// </summary>
        public DateTime DataSaida { get; protected set; }

        /// <summary>
        /// Data da emissão do documento.
        /// </summary>
        public DateTime DataEmissao { get; protected set; }

        /// <summary>
        /// Valor contábil.
        /// </summary>
        public decimal ValorContabil { get; protected set; }

        /// <summary>
        /// Valor excluído para Documento Auxiliar (DIEF).
        /// </summary>
        public decimal ValorExclusaoDief { get; protected set; }

        /// <summary>
        /// Observação do documento em questão.
        /// </summary>
        public string Observacao { get; protected set; }

        /// <summary>
        /// Código do município de destino (IBGE) de prestação do servico.
        /// </summary>
        /// <remarks>Utilizado em substituição ao campo SiglaDeEstado (2000-09) quando este somente necessitar de 5 posições e não de 6 (Municipio) + 2 (UF).</remarks>
        public string CodigoMunicipio { get; protected set; }

        /// <summary>
        /// Modalidade do frete.
        /// </summary>
        private ModalidadeFrete _modalidadeFrete;
        /// <summary>
        /// Only CIF writes "C" and only FOB writes "F". Every other enum value, including whatever
        /// the field holds before ComModalidadeFrete is called, writes an empty string into the
        /// line. Example: ComModalidadeFrete(ModalidadeFrete.FOB) makes this property return "F".
        /// </summary>
        public string ModalidadeFrete => global::MelriRa.Infrastructure.Crosscutting.Enum.ModalidadeFrete.CIF == _modalidadeFrete ? "C" : global::MelriRa.Infrastructure.Crosscutting.Enum.ModalidadeFrete.FOB == _modalidadeFrete ? "F" : string.Empty; 

        /// <summary>
        /// CFOP estendido do Rio Grande do Sul.
        /// </summary>
        public string CfopEstendidoSE { get; protected set; }

        /// <summary>
        /// Código de transferência de crédito para o Rio Grande do Sul.
        /// </summary>
        public string CodigoTransferenciaCreditoRS { get; protected set; }

        /// <summary>
        /// Código para tabela de observações da Escrita Fiscal.
        /// </summary>
        public string CodigoObservacao { get; protected set; }

        /// <summary>
        /// Data para visto da fiscalização em documento que deu origem a uma transferência de Crédito de Icms para o Rio Grande do Sul (Formato DD/MM/AAAA).
        /// </summary>
        public string DataVistoNotasTransCreditoIcms { get; protected set; }

        /// <summary>
        /// Código de antecipação tributária.
        /// </summary>
        public string CodigoAntecipacaoTributaria { get; protected set; }

        /// <summary>
        /// Código do fato gerador ou tipo de rendimento utilizado para recolher a CRF (Rio Grande do Sul).
        /// </summary>
        public string FatoGeradorCrf { get; protected set; }

        /// <summary>
        /// Código do fato gerador do recolhimento CoSIRF (Rio Grande do Sul).
        /// </summary>
        /// <remarks>Para utilização de "01" (Aquisição de combustíveis), no documento e no item somente poderão existir NCMs: "27101921","27101924","27101927","27101929","27101939" ou "27101989".</remarks>
        public string FatoGeradorCosirf { get; protected set; }

        /// <summary>
        /// Código do fato gerador ou tipo de rendimento utilizado no recolhimento de IRRF Prestadores
        /// </summary>
        public string FatoGeradorIrrfp { get; protected set; }

        /// <summary>
        /// Tipo de Receita
        /// </summary>
        /// <remarks>Códigos: "1"(Venda de mercadoria destinados a ativo), "2"(Venda de mercadoria destinados a uso ou consumo), "3"(Venda de mercadoria destinados a compor estoque), "4"(Venda de mercadoria destinados a industrialização), "5"(Venda de mercadoria destinados a mercado externo), "6"(Venda de mercadoria destinados a fora da atividade), "7"(Receita de serviço destinada a ativo), "8"(Receita de serviço destinada a uso ou consumo), "9"(Receita de serviço destinada a realização de atividade), "10"(Receita de serviço destinada a industrialização), "11"(Receita de serviço destinada a mercado externo), "12"(Receita de serviço destinada a fora da atividade).</remarks>
        public string TipoReceita { get; protected set; }

        /// <summary>
        /// Valor do frete.
        /// </summary>
        public decimal ValorFrete { get; protected set; }

        /// <summary>
        /// Valor do seguro.
        /// </summary>
        public decimal ValorSeguro { get; protected set; }

        /// <summary>
        /// Valor de despesas acessórias.
        /// </summary>
        public decimal ValorDespesasAcessorias { get; protected set; }

        /// <summary>
        /// Valor dos produtos.
        /// </summary>
        /// <remarks>Somente deverão ser somados os valores dos itens (produtos ou ICMS desonerado) em que a tributação for igual a 6 e CFOP igual a 5501, 5902, 6501 ou 6902.</remarks>
        public decimal ValorProdutos { get; protected set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS Substituição Tributária.
        /// </summary>
        /// <remarks>Informar os valores (da tag bc_icms_st) do ICMS-ST dos itens de NF-e. Não informar os itens com valor da tag bc_icms_st zerado.</remarks>
        public string ValorBaseCalculoIcmsSt { get; protected set; }

        /// <summary>
        /// Valor de outras saídas.
        /// </summary>
        public decimal OutrasSaidas { get; protected set; }

        /// <summary>
        /// Valor de outras isentas.
        /// </summary>
        public decimal OutrasIsentas { get; protected set; }

        /// <summary>
        /// Valor de saídas isentas Cupom Fiscal.
        /// </summary>
        public decimal SaidasIsentasCupomFiscal { get; protected set; }

        /// <summary>
        /// Valor de saídas isentas Nota Fiscal Modelo 2.
        /// </summary>
        public decimal SaidasIsentasNFMod02 { get; protected set; }

        /// <summary>
        /// Código do modelo do documento fiscal.
        /// </summary>
        /// <remarks>(Ex.: "01" para a Nota Fiscal modelo 1 ou 1-A, "04" para Nota Fiscal de Produtor, "08" para Conhecimento de Transporte Rodoviário de Cargas, etc. A tabela completa dos códigos está disponível no Ato COTEPE/ICMS 08/2008).</remarks>
        private string _modelo;
        /// <summary>
        /// Computed on each read and never cached. ObterLinha reads it once per line, so a change
        /// to _modelo made through ComModeloDocumentoFiscal shows up in the next line produced.
        /// _modelo is null until that method is called, and it is handed to the helper as is.
        /// </summary>
        public int CodigoModeloDocumentoFiscal => HelperModelo.ObterCodigo(_modelo);

        /// <summary>
        /// Código da situação tributária no lançamento da escrita fiscal.
        /// </summary>
        /// <remarks>Indica se a nota fiscal teve cancelamento, transferência de crédito ou outras situações quando o documento for de serviço dos modelos 7, 8, 21 e 22.</remarks>
        public string CodigoFiscalPrestacaoServico { get; protected set; }

        /// <summary>
        /// Código da situação tributária no lançamento da escrita fiscal.
        /// </summary>
        /// <remarks>Indica se a nota fiscal teve cancelamento, transferência de crédito ou outras situações quando o documento for de serviço dos modelos 7, 8, 21 e 22.</remarks>
        public int CodigoSituacaoTributaria { get; protected set; }

        /// <summary>
        /// SubSerie da série da nota fiscal.
        /// </summary>
        /// <remarks>Campos preenchidos somente quando a nota fiscal estiver na situação normal, autorizada, expurgada ou inutilizada</remarks>
        public string Subserie { get; protected set; }

        /// <summary>
        /// Tipo de identificação do Título.
        /// </summary>
        /// <remarks>Campos preenchidos somente quando a nota fiscal estiver na situação normal, autorizada, expurgada ou inutilizada</remarks>
        public string TipoTitulo { get; protected set; }

        /// <summary>
        /// Número de identificação do Título.
        /// </summary>    
        /// <remarks>Campos preenchidos somente quando a nota fiscal estiver na situação normal, autorizada, expurgada ou inutilizada</remarks>
        public string IdentificacaoTitulo { get; protected set; }

        /// <summary>
        /// Número de inscrição estadual do cliente.
        /// </summary>
        /// <remarks>Campos preenchidos somente quando a nota fiscal estiver na situação normal, autorizada, expurgada ou inutilizada</remarks>
        public string InscricaoEstadualCliente { get; protected set; }

        /// <summary>
        /// Número de inscrição municipal do cliente.
        /// </summary>
        /// <remarks>Campos preenchidos somente quando a nota fiscal estiver na situação normal, autorizada, expurgada ou inutilizada</remarks>
        public string InscricaoMunicipalCliente { get; protected set; }

        /// <summary>
        /// Chave da NF-e/NFC-e.
        /// </summary>
        /// <remarks>Campo preenchido somente quando a nota fiscal estiver na situação normal, autorizada, expurgada ou inutilizada</remarks>
        public string ChaveAcessoNFe { get; protected set; }

        /// <summary>
        /// Código do Recolhimento FETHAB.
        /// </summary>
        /// <remarks>Campos preenchidos somente quando a nota fiscal estiver na situação normal, autorizada, expurgada ou inutilizada</remarks>
        public string CodigoRecolhimentoFethab { get; protected set; }

        /// <summary>
        /// Responsável recolhimento Fethab (Mato Grosso):
        /// </summary>
        /// <remarks>Campos preenchidos somente quando a nota fiscal estiver na situação normal, autorizada, expurgada ou inutilizada</remarks>
        public string ResponsavelRecolhimentoFethab { get; protected set; }

        /// <summary>
        /// Tipo CTe.
        /// </summary>
        public TipoCte TipoCte { get; protected set; }

        /// <summary>
        /// Chave de acesso do CTe de referência.
        /// </summary>
        public string CteReferencia { get; protected set; }

        /// <summary>
        /// Código da tabela de Informações Complementares Fiscais.
        /// </summary>
        public string CodigoInformacaoComplementar { get; protected set; }

        /// <summary>
        /// Informações complementares de interesse do Fisco.
        /// </summary>
        public string InformacoesComplementares { get; protected set; }

        /// <summary>
        /// Código de Situação Tributária da PIS/COFINS.
        /// </summary>
        public int CstPisCofins { get; protected set; }

        /// <summary>
        /// Natureza da Receita.
        /// </summary>
        public string NaturezaReceita { get; protected set; }

        /// <summary>
        /// Valor dos Serviços/Itens da PIS/COFINS.
        /// </summary>
        public decimal ValorServicosItensPisCofins { get; protected set; }

        /// <summary>
        /// Base de Cálculo da PIS/COFINS.
        /// </summary>
        public decimal BaseCalculoPisCofins { get; protected set; }

        /// <summary>
        /// Aliquota da Contribuição para o PIS.
        /// </summary>
        public decimal AliquotaPis { get; protected set; }

        /// <summary>
        /// Aliquota da Contribuição para COFINS.
        /// </summary>
        public decimal AliquotaCofins { get; protected set; }

        /// <summary>
        /// Quantidade de Kwh lançado na NF.
        /// </summary>
        /// <remarks>Total dos Kwh lançados na nota fiscal(campo _QKW_1090) para calculo do valor do ICMS Federal (Só para aos modelos: 6, 22, 28 e 29).</remarks>
        public string QuantidadeKwh { get; protected set; }

        /// <summary>
        /// Código de Situação Tributária do IPI.
        /// </summary>
        public string CstIpi { get; protected set; }

        /// <summary>
        /// Tipo Assinante.
        /// </summary>
        /// <remarks>Valor classificado conforme a tabela do protocolo Códigos: 0 - Não informado (para operações que não sejam a 20), 1 - Comercial, 2 - Industrial, 3 - Residencial (Aplicável somente para operações "20"), 4 - Produtor rural, 5 - Órgão público, territorio e município, 6 - Outros, 99 - Outros.</remarks>
        public string TipoAssinante { get; protected set; }

        /// <summary>
        /// Tipo de Crédito Acumulado 
        /// </summary>
        /// <remarks>Valor classificado conforme a tabela do protocolo Códigos: 00 - Outros;01 - Integral;02 - Proporcional.</remarks>
        public string TipoCreditoAcumulado { get; protected set; }

        /// <summary>
        /// Lançamento Scp 
        /// </summary>
        /// <remarks>Tipo de lançamento da escrita fiscal do prestador de serviços (s- permite compensação de ICMS, n- não permite compensação de ICMS). Informar "n" apenas para as operações 5902 e 6902.</remarks>
        public string LancamentoScp { get; protected set; }

        /// <summary>
        /// Período de Prestação de Serviço
        /// </summary>
        /// <remarks>POSIÇÃO 494: código da periodicidade do serviço prestado, também conhecido como talão. Código "01" (um) para talão 1, que abrange do dia 01 (um) ao dia 10 (dez) e código "02" (dois) para talão 2, que abrange do dia 11 (onze) ao final do mês. Informar 1 para prestações de serviço non-talão ou que o período de prestação de serviço seja dado por uma data inicial e final de utilização do serviço.</remarks>
        public string PeriodoPrestacaoServico { get; protected set; }

        /// <summary>
        /// Período de Prestação de Serviço Data Inicial
        /// </summary>
        /// <remarks>POSIÇÕES 495 a 502: data inicial para prestação de serviço não talão em caso de não informação no campo PeriodoPrestacaoServico (494) no formato AAAAMMDD, onde AAAA é o ano, MM é o mês e DD é o dia em questão. Caso esse campo (495) seja informado e seja uma prestação de serviço do tipo talão, esse campo não será considerado.</remarks>
        public string PeriodoPrestacaoServicoDataInicial { get; protected set; }

        /// <summary>
        /// Período de Prestação de Serviço Data Final
        /// </summary>
        /// <remarks>POSIÇÕES 503 a 510: data inicial para prestação de serviço não talão em caso de não informação no campo PeriodoPrestacaoServico (494) no formato AAAAMMDD, onde AAAA é o ano, MM é o mês e DD é o dia em questão. Caso esse campo (503) seja informado e seja uma prestação de serviço do tipo talão, esse campo não será considerado</remarks>
        public string PeriodoPrestacaoServicoDataFinal { get; protected set; }

        /// <summary>
        /// Tipo do Serviço
        /// </summary>
        /// <remarks>POSIÇÃO 511 do Sped: tipo de serviço (1- Serviço tributável pelo ICMS e ISS, Comunicação, 2- Serviço tributável pelo ICMS e ISS, Transporte, 3- Serviço tributável pelo ICMS, Comunicação, 4- Serviço tributável pelo ICMS, Transporte).</remarks>
        public int TipoServico => 1;

        /// <summary>
        /// Emitente.
        /// </summary>
        private bool _emissaoPropria;
        /// <summary>
        /// A fresh instance has _emissaoPropria false, so the line carries "T" unless
        /// ComEmissaoPropria(true) was called. Example: ComEmissaoPropria(true) gives "P", and
        /// ComEmissaoPropria(false) gives "T".
        /// </summary>
        public string Emitente => _emissaoPropria ? "P" : "T"; 

        /// <summary>
        /// Pedágio.
        /// </summary>
        public decimal Pedagio { get; protected set; }

        /// <summary>
        /// IPI.
        /// </summary>
        public decimal Ipi { get; protected set; }

        /// <summary>
        /// ICMS-ST.
        /// </summary>
        public decimal IcmsST { get; protected set; }

        /// <summary>
        /// Tipo de Serviço EFD REINF.
        /// </summary>
        public string TipoServicoEfdReinf { get; protected set; }

        /// <summary>
        /// Tipo de Atendimento - Pessoa Física.
        /// </summary>
        public string TipoAtendimento { get; protected set; }

        /// <summary>
        /// Indica se o Destinatário/Tomador é Consumidor Final
        /// </summary>
        private bool _consumidorFinal;
        /// <summary>
        /// A fresh instance writes 0. Only ComConsumidorFinal(true) turns the value into 1.
        /// </summary>
        public int ConsumidorFinal => _consumidorFinal ? 1 : 0;

        /// <summary>
        /// Conjunto do registro 2010 - Itens de CTe
        /// </summary>
        public IEnumerable<Registro2010> Registro2010 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2020 - Itens que compõem a prestação de serviço
        /// </summary>
        public IEnumerable<Registro2020> Registro2020 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2030 - NFe referenciadas por esta NFe
        /// </summary>
        public IEnumerable<Registro2030> Registro2030 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2050 - Complemento do Motorista
        /// </summary>
        public IEnumerable<Registro2050> Registro2050 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2060 - Complemento da Ferrovia
        /// </summary>
        public IEnumerable<Registro2060> Registro2060 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2081 - Série CFop da NF seriada/intervalo de CFOP
        /// </summary>
        public IEnumerable<Registro2081> Registro2081 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2082 - Série CFop de fatura seriada
        /// </summary>
        public IEnumerable<Registro2082> Registro2082 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2090 - Grupo GIA 
        /// </summary>
        public IEnumerable<Registro2090> Registro2090 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2091 - Ressarcimento de substituição tributária
        /// </summary>
        public IEnumerable<Registro2091> Registro2091 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2094 - Ressarcimento ICMS-ST (Recp. Fato Gerador e R$)
        /// </summary>
        public IEnumerable<Registro2094> Registro2094 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2095 - Operações Interestaduais - Consumidor Final
        /// </summary>
        public IEnumerable<Registro2095> Registro2095 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2097 - Subcontratação
        /// </summary>
        public IEnumerable<Registro2097> Registro2097 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2098 - Contrato ICMS-ST
        /// </summary>
        public IEnumerable<Registro2098> Registro2098 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2100 - Lançamentos Auxiliares
        /// </summary>
        public IEnumerable<Registro2100> Registro2100 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2101 - Lançamentos Auxiliares -FCP-ST
        /// </summary>
        public IEnumerable<Registro2101> Registro2101 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2110 - Valores Fiscais (Resumo) 
        /// </summary>
        public IEnumerable<Registro2110> Registro2110 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2120 - GARE-ICMS 
        /// </summary>
        public IEnumerable<Registro2120> Registro2120 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2130 - Composição do Fato Gerador 
        /// </summary>
        public IEnumerable<Registro2130> Registro2130 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2150 - Cupom fiscal referenciado
        /// </summary>
        public IEnumerable<Registro2150> Registro2150 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2180 - Registro de Serviço de Transporte de Passageiro
        /// </summary>
        public IEnumerable<Registro2180> Registro2180 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2190 - CIAP
        /// </summary>
        public IEnumerable<Registro2190> Registro2190 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2200 - Dados do transportador/Ferrovia
        /// </summary>
        public IEnumerable<Registro2200> Registro2200 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2300 - Parcela de serviço NTS
        /// </summary>
        public IEnumerable<Registro2300> Registro2300 { get; protected set; }
        /// <summary>
        /// Conjunto do registro 2500 - CIAP
        /// </summary>
        public IEnumerable<Registro2500> Registro2500 { get; protected set; }

        /// <summary>
        /// Cria uma nova instância de Registro2000.
        /// </summary>     
        /// <returns>A instância criada de Registro2000.</returns>
        public static Registro2000 Criar()
        {
            // The private parameterless constructor leaves every field at its language default.
            // Strings are null, numbers are 0, dates are DateTime.MinValue, flags are false and
            // the sub-record sequences are null. The With methods then fill the instance one value
            // at a time.
            var registro2000 = new Registro2000();

            // This is the only public way to obtain an instance, because both constructors are
            // private.
            return registro2000;
        }

        #region With

        /// <summary>
        /// Constrói o registro atraves da instância atual de Registro2000.
        /// </summary>      
        /// <returns>A instância atualizada de Registro2000.</returns>
        protected Registro2000 Build()
        {
            // Returns a new object holding the current values, including any value the calling
            // With method has just written to this instance. The caller's instance keeps that
            // value as well. Example: a = Criar(); b = a.ComCfop(5933); c = b.ComSerie("1"). After
            // this, a has Cfop 5933 and a null Serie, while b and c both have Cfop 5933 and Serie
            // "1". Always the base type is created here, so a derived class that calls Build gets
            // back a plain Registro2000 without its own extra state.
            var registro2000 = new Registro2000(CodigoEspecie, InscricaoCliente, CodigoAcumulador, Cfop, CodigoExclusaoDief, SiglaEstadoCliente, Segmento, NumeroDocumento, Serie, NumeroDocumentoFinal, DataSaida, DataEmissao, ValorContabil, ValorExclusaoDief, Observacao, CodigoMunicipio, _modalidadeFrete, CfopEstendidoSE, CodigoTransferenciaCreditoRS, CodigoObservacao, DataVistoNotasTransCreditoIcms, CodigoAntecipacaoTributaria, FatoGeradorCrf, FatoGeradorCosirf, FatoGeradorIrrfp, TipoReceita, ValorFrete, ValorSeguro, ValorDespesasAcessorias, ValorProdutos, ValorBaseCalculoIcmsSt, OutrasSaidas, OutrasIsentas, SaidasIsentasCupomFiscal, SaidasIsentasNFMod02, _modelo, CodigoFiscalPrestacaoServico, CodigoSituacaoTributaria, Subserie, TipoTitulo, IdentificacaoTitulo, InscricaoEstadualCliente, InscricaoMunicipalCliente, ChaveAcessoNFe, CodigoRecolhimentoFethab, ResponsavelRecolhimentoFethab, TipoCte, CteReferencia, CodigoInformacaoComplementar, InformacoesComplementares, CstPisCofins, NaturezaReceita, ValorServicosItensPisCofins, BaseCalculoPisCofins, AliquotaPis, AliquotaCofins, QuantidadeKwh, CstIpi, TipoAssinante, TipoCreditoAcumulado, LancamentoScp, PeriodoPrestacaoServico, PeriodoPrestacaoServicoDataInicial, PeriodoPrestacaoServicoDataFinal, _emissaoPropria, Pedagio, Ipi, IcmsST, TipoServicoEfdReinf, TipoAtendimento, _consumidorFinal, Registro2010, Registro2020, Registro2030, Registro2050, Registro2060, Registro2081, Registro2082, Registro2090, Registro2091, Registro2094, Registro2095, Registro2097, Registro2098, Registro2100, Registro2101, Registro2110, Registro2120, Registro2130, Registro2150, Registro2180, Registro2190, Registro2200, Registro2300, Registro2500);

            // The new copy shares the sub-record sequence references with this instance, as the
            // constructor stores them without copying.
            return registro2000;
        }

        /// <summary>
        /// Cria/Atualiza CodigoEspecie na insância atual de Registro2000.
        /// </summary>
        /// <param name="codigoespecie">String contendo o código da espécie do documento.</param>
        /// <returns>A instância atualizada de Registro2000 com a CodigoEspecie atualizada.</returns>
        public Registro2000 ComCodigoEspecie(string codigoespecie)
        {
            // Like every With method, this writes to the current instance first and only then
            // calls Build. Both the receiver and the returned copy therefore carry the new value.
            // Keeping a reference to an earlier step of a chain does not preserve the values that
            // step had before this call.
            CodigoEspecie = codigoespecie;

            // Returns a different object from the receiver. Further calls must use the returned
            // instance, or later values will not reach the object that is finally written.
            return Build();
        }

        /// <summary>
        /// Cria/Atualiza InscricaoCliente na instância atual de Registro2000.
        /// </summary>
        /// <param name="inscricaocliente">String contendo o CPF, CNPJ ou InscricaoMunicipal.</param>
        /// <returns>A instância atualizada de Registro2000 com a InscricaoCliente atualizada.</returns>
        public Registro2000 ComInscricaoCliente(string inscricaocliente)
        {
            InscricaoCliente = inscricaocliente;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoAcumulador na insância atual de Registro2000.
        /// </summary>
        /// <param name="codigoacumulador">String contendo o código do acumulador.</param>
        /// <returns>A instância atualizada de Registro2000 com a CodigoAcumulador atualizada.</returns>
        public Registro2000 ComCodigoAcumulador(string codigoacumulador)
        {
            CodigoAcumulador = codigoacumulador;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Cfop na insância atual de Registro2000.
        /// </summary>
        /// <param name="cfop">Inteiro contendo o código fiscal de operação e prestação.</param>
        /// <returns>A instância atualizada de Registro2000 com o Cfop atualizado.</returns>
        public Registro2000 ComCfop(int cfop)
        {
            // Stored as an int, so a leading zero cannot be kept. It is written through the
            // numeric formatter rather than the alphanumeric one.
            Cfop = cfop;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoExclusaoDief na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigoexclusaodief">String contendo o código de exclusão do Documento Auxiliar (DIEF).</param>
        /// <returns>A instância atualizada de Registro2000 com a CodigoExclusaoDief atualizada.</returns>
        public Registro2000 ComCodigoExclusaoDief(string codigoexclusaodief)
        {
            CodigoExclusaoDief = codigoexclusaodief;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza SiglaEstadoCliente na instância atual de Registro2000.
        /// </summary>
        /// <param name="siglaestadocliente">>String contendo a onde a mercadoria circulou.</param>
        /// <returns>A instância atualizada de Registro2000 com a SiglaEstadoCliente atualizada.</returns>
        public Registro2000 ComSiglaEstadoCliente(string siglaestadocliente)
        {
            SiglaEstadoCliente = siglaestadocliente;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Segmento na instância atual de Registro2000.
        /// </summary>
        /// <param name="segmento">String contendo o código da atividade exercida pelo destinatario.</param>
        /// <returns>A instância atualizada de Registro2000 com o Segmento atualizado.</returns>
        public Registro2000 ComSegmento(string segmento)
        {
            Segmento = segmento;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza NumeroDocumento na instância atual de Registro2000.
        /// </summary>
        /// <param name="numerodocumento">Long contendo o número do documento.</param>
        /// <returns>A instância atualizada de Registro2000 com o NumeroDocumento atualizado.</returns>
        public Registro2000 ComNumeroDocumento(long numerodocumento)
        {
            // Written through the numeric formatter with no decimal places. A value of 0 is what a
            // fresh instance writes when this is never called.
            NumeroDocumento = numerodocumento;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Serie na instância atual de Registro2000.
        /// </summary>
        /// <param name="serie">String contendo o número da série do documento.</param>
        /// <returns>A instância atualizada de Registro2000 com a Serie atualizada.</returns>
        public Registro2000 ComSerie(string serie)
        {
            // Stored as typed. When a document has several series, the caller supplies them
            // already joined with spaces, because nothing here joins or splits them.
            Serie = serie;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza NumeroDocumentoFinal na instância atual de Registro2000.
        /// </summary>
        /// <param name="numerodocumentofinal">Long contendo o número do documento final.</param>
        /// <returns>A instância atualizada de Registro2000 com a NumeroDocumentoFinal atualizada.</returns>
        public Registro2000 ComNumeroDocumentoFinal(long numerodocumentofinal)
        {
            // Like NumeroDocumento, this stays 0 in the line unless it is set.
            NumeroDocumentoFinal = numerodocumentofinal;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza DataSaida na instância atual de Registro2000.
        /// </summary>
        /// <param name="datasaida">Data contendo a data de saída da mercadoria.</param>
        /// <returns>A instância atualizada de Registro2000 com a DataSaida atualizada.</returns>
        public Registro2000 ComDataSaida(DateTime datasaida)
        {
            // A date that is never set stays DateTime.MinValue and is still passed to the
            // "dd/MM/yyyy" formatter.
            DataSaida = datasaida;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza DataEmissao na instância atual de Registro2000.
        /// </summary>
        /// <param name="dataemissao">Data contendo a data de emissão do documento.</param>
        /// <returns>A instância atualizada de Registro2000 com a DataEmissao atualizada.</returns>
        public Registro2000 ComDataEmissao(DateTime dataemissao)
        {
            // Also written as "dd/MM/yyyy". Its default is DateTime.MinValue when it is never set.
            DataEmissao = dataemissao;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ValorContabil na instância atual de Registro2000.
        /// </summary>
        /// <param name="valorcontabil">Decimal contendo o valor contábil.</param>
        /// <returns>A instância atualizada de Registro2000 com a ValorContabil atualizada.</returns>
        public Registro2000 ComValorContabil(decimal valorcontabil)
        {
            // Written with two decimal places, like the other money fields of this record.
            ValorContabil = valorcontabil;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ValorExclusaoDief na instância atual de Registro2000.
        /// </summary>
        /// <param name="valorexclusaodief">Decimal contendo o valor excluído para Documento Auxiliar (DIEF).</param>
        /// <returns>A instância atualizada de Registro2000 com a ValorExclusaoDief atualizada.</returns>
        public Registro2000 ComValorExclusaoDief(decimal valorexclusaodief)
        {
            ValorExclusaoDief = valorexclusaodief;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Observacao na instância atual de Registro2000.
        /// </summary>
        /// <param name="observacao">String contendo a observação do documento em questão.</param>
        /// <returns>A instância atualizada de Registro2000 com a Observacao atualizada.</returns>
        public Registro2000 ComObservacao(string observacao)
        {
            Observacao = observacao;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoMunicipio na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigomunicipio">String contendo o código do município de destino (IBGE) de prestação do servico.</param>
        /// <returns>A instância atualizada de Registro2000 com o CodigoMunicipio atualizado.</returns>
        public Registro2000 ComCodigoMunicipio(string codigomunicipio)
        {
            CodigoMunicipio = codigomunicipio;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ModalidadeFrete na instância atual de Registro2000.
        /// </summary>
        /// <param name="modalidadefrete">Enum contendo a modalidade do frete.</param>
        /// <returns>A instância atualizada de Registro2000 com a ModalidadeFrete atualizada.</returns>
        public Registro2000 ComModalidadeFrete(ModalidadeFrete modalidadefrete)
        {
            // Any enum value is accepted here. Only CIF and FOB produce a letter in the line, and
            // all other values produce an empty field.
            _modalidadeFrete = modalidadefrete;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CfopEstendidoSE na instância atual de Registro2000.
        /// </summary>
        /// <param name="cfopestendidose">String contendo o CFOP estendido do Rio Grande do Sul.</param>
        /// <returns>A instância atualizada de Registro2000 com o CfopEstendidoSE atualizado.</returns>
        public Registro2000 ComCfopEstendidoSE(string cfopestendidose)
        {
            CfopEstendidoSE = cfopestendidose;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoTransferenciaCreditoRS na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigotransferenciacreditors">String contendo o código de transferência de crédito para o Rio Grande do Sul.</param>
        /// <returns>A instância atualizada de Registro2000 com o CodigoTransferenciaCreditoRS atualizado.</returns>
        public Registro2000 ComCodigoTransferenciaCreditoRS(string codigotransferenciacreditors)
        {
            CodigoTransferenciaCreditoRS = codigotransferenciacreditors;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoObservacao na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigoobservacao">String contendo o código para tabela de observações da Escrita Fiscal.</param>
        /// <returns>A instância atualizada de Registro2000 com o CodigoObservacao atualizado.</returns>
        public Registro2000 ComCodigoObservacao(string codigoobservacao)
        {
            CodigoObservacao = codigoobservacao;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza DataVistoNotasTransCreditoIcms na instância atual de Registro2000.
        /// </summary>
        /// <param name="datavistonotastranscreditoicms">String contendo A Data para visto da fiscalização em documento que deu origem a uma transferência de Crédito de Icms para o Rio Grande do Sul (Formato DD/MM/AAAA).</param>
        /// <returns>A instância atualizada de Registro2000 com a DataVistoNotasTransCreditoIcms atualizada.</returns>
        public Registro2000 ComDataVistoNotasTransCreditoIcms(string datavistonotastranscreditoicms)
        {
            // Kept as a string and written through the alphanumeric formatter. The caller must
            // already supply the DD/MM/AAAA text, as no DateTime formatting is applied to it.
            DataVistoNotasTransCreditoIcms = datavistonotastranscreditoicms;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoAntecipacaoTributaria na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigoantecipacaotributaria">String contendo o código de antecipação tributária.</param>
        /// <returns>A instância atualizada de Registro2000 com CodigoAntecipacaoTributaria atualizado.</returns>
        public Registro2000 ComCodigoAntecipacaoTributaria(string codigoantecipacaotributaria)
        {
            CodigoAntecipacaoTributaria = codigoantecipacaotributaria;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza FatoGeradorCrf na instância atual de Registro2000.
        /// </summary>
        /// <param name="fatogeradorcrf">String contendo O código do fato gerador ou tipo de rendimento utilizado para recolher a CRF (Rio Grande do Sul).</param>
        /// <returns>A instância atualizada de Registro2000 com a FatoGeradorCrf atualizado.</returns>
        public Registro2000 ComFatoGeradorCrf(string fatogeradorcrf)
        {
            FatoGeradorCrf = fatogeradorcrf;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza FatoGeradorCosirf na instância atual de Registro2000.
        /// </summary>
        /// <param name="fatogeradorcosirf">String contendo O código do fato gerador ou tipo de rendimento utilizado para recolher a CosIRF (Rio Grande do Sul).</param>
        /// <returns>A instância atualizada de Registro2000 com a FatoGeradorCosirf atualizado.</returns>
        public Registro2000 ComFatoGeradorCosirf(string fatogeradorcosirf)
        {
            FatoGeradorCosirf = fatogeradorcosirf;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza FatoGeradorIrrfp na instância atual de Registro2000.
        /// </summary>
        /// <param name="fatogeradorirrfp">String contendo O código do fato gerador ou tipo de rendimento utilizado para recolher a RrfP (Rio Grande do Sul).</param>
        /// <returns>A instância atualizada de Registro2000 com a FatoGeradorIrrfp atualizado.</returns>
        public Registro2000 ComFatoGeradorIrrfp(string fatogeradorirrfp)
        {
            FatoGeradorIrrfp = fatogeradorirrfp;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza TipoReceita na instância atual de Registro2000.
        /// </summary>
        /// <param name="tiporeceita">String contendo o Tipo de receita.</param>
        /// <returns>A instância atualizada de Registro2000 com o TipoReceita atualizado.</returns>
        public Registro2000 ComTipoReceita(string tiporeceita)
        {
            TipoReceita = tiporeceita;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ValorFrete na instância atual de Registro2000.
        /// </summary>
        /// <param name="valorfrete">Decimal contendo o valor do frete.</param>
        /// <returns>A instância atualizada de Registro2000 com a ValorFrete atualizado.</returns>
        public Registro2000 ComValorFrete(decimal valorfrete)
        {
            ValorFrete = valorfrete;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ValorSeguro na instância atual de Registro2000.
        /// </summary>
        /// <param name="valorseguro">Decimal contendo o valor do seguro.</param>
        /// <returns>A instância atualizada de Registro2000 com a ValorSeguro atualizado.</returns>
        public Registro2000 ComValorSeguro(decimal valorseguro)
        {
            ValorSeguro = valorseguro;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ValorDespesasAcessorias na instância atual de Registro2000.
        /// </summary>
        /// <param name="valordespesasacessorias">Decimal contendo o valor de despesas acessórias.</param>
        /// <returns>A instância atualizada de Registro2000 com a ValorDespesasAcessorias atualizado.</returns>
        public Registro2000 ComValorDespesasAcessorias(decimal valordespesasacessorias)
        {
            ValorDespesasAcessorias = valordespesasacessorias;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ValorProdutos na instância atual de Registro2000.
        /// </summary>
        /// <param name="valorprodutos">Decimal contendo o valor dos produtos.</param>
        /// <returns>A instância atualizada de Registro2000 com a ValorProdutos atualizado.</returns>
        public Registro2000 ComValorProdutos(decimal valorprodutos)
        {
            ValorProdutos = valorprodutos;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ValorBaseCalculoIcmsSt na instância atual de Registro2000.
        /// </summary>
        /// <param name="valorbasecalculoicmsst">String contendo o valor da base de cálculo do ICMS Substituição Tributária.</param>
        /// <returns>A instância atualizada de Registro2000 com a ValorBaseCalculoIcmsSt atualizado.</returns>
        public Registro2000 ComValorBaseCalculoIcmsSt(string valorbasecalculoicmsst)
        {
            // Unlike the other amounts, this value is a string and goes through the alphanumeric
            // formatter. It reaches the line as the caller typed it, with no two-decimal
            // formatting.
            ValorBaseCalculoIcmsSt = valorbasecalculoicmsst;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza OutrasSaidas na instância atual de Registro2000.
        /// </summary>
        /// <param name="outrassaidas">Decimal contendo o valor de outras saídas.</param>
        /// <returns>A instância atualizada de Registro2000 com a OutrasSaidas atualizado.</returns>
        public Registro2000 ComOutrasSaidas(decimal outrassaidas)
        {
            OutrasSaidas = outrassaidas;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza OutrasIsentas na instância atual de Registro2000.
        /// </summary>
        /// <param name="outrasisentas">Decimal contendo o valor de outras isentas.</param>
        /// <returns>A instância atualizada de Registro2000 com a OutrasIsentas atualizado.</returns>
        public Registro2000 ComOutrasIsentas(decimal outrasisentas)
        {
            OutrasIsentas = outrasisentas;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza SaidasIsentasCupomFiscal na instância atual de Registro2000.
        /// </summary>
        /// <param name="saidasisentascupomfiscal">Decimal contendo o valor de saídas isentas cupom fiscal.</param>
        /// <returns>A instância atualizada de Registro2000 com a SaidasIsentasCupomFiscal atualizado.</returns>
        public Registro2000 ComSaidasIsentasCupomFiscal(decimal saidasisentascupomfiscal)
        {
            SaidasIsentasCupomFiscal = saidasisentascupomfiscal;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza SaidasIsentasNFMod02 na instância atual de Registro2000.
        /// </summary>
        /// <param name="saidasisentasnfmod02">Decimal contendo o valor de saídas isentas Nota Fiscal Modelo 2.</param>
        /// <returns>A instância atualizada de Registro2000 com a SaidasIsentasNFMod02 atualizado.</returns>
        public Registro2000 ComSaidasIsentasNFMod02(decimal saidasisentasnfmod02)
        {
            SaidasIsentasNFMod02 = saidasisentasnfmod02;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ModeloDocumentoFiscal na instância atual de Registro2000.
        /// </summary>
        /// <param name="modelodocumentofiscal">String contendo o código do modelo do documento fiscal.</param>
        /// <returns>A instância atualizada de Registro2000 com a ModeloDocumentoFiscal atualizado.</returns>
        public Registro2000 ComModeloDocumentoFiscal(string modelodocumentofiscal)
        {
            // Only the raw text is kept. The numeric model code is produced later by HelperModelo
            // whenever CodigoModeloDocumentoFiscal is read.
            _modelo = modelodocumentofiscal;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoFiscalPrestacaoServico na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigofiscalprestacaoservico">String contendo o código da situação tributária no lançamento da escrita fiscal.</param>
        /// <returns>A instância atualizada de Registro2000 com a CodigoFiscalPrestacaoServico atualizado.</returns>
        public Registro2000 ComCodigoFiscalPrestacaoServico(string codigofiscalprestacaoservico)
        {
            CodigoFiscalPrestacaoServico = codigofiscalprestacaoservico;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoSituacaoTributaria na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigosituacaotributaria">Inteiro contendo o código da situação tributária no lançamento da escrita fiscal.</param>
        /// <returns>A instância atualizada de Registro2000 com a CodigoSituacaoTributaria atualizado.</returns>
        public Registro2000 ComCodigoSituacaoTributaria(int codigosituacaotributaria)
        {
            // Written with the numeric formatter, whereas the similar CodigoFiscalPrestacaoServico
            // is a string and goes through the alphanumeric formatter.
            CodigoSituacaoTributaria = codigosituacaotributaria;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Subserie na instância atual de Registro2000.
        /// </summary>
        /// <param name="subserie">String contendo o código da subsérie do documento.</param>
        /// <returns>A instância atualizada de Registro2000 com a Subserie atualizado.</returns>
        public Registro2000 ComSubserie(string subserie)
        {
            Subserie = subserie;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza TipoTitulo na instância atual de Registro2000.
        /// </summary>
        /// <param name="tipotitulo">String contendo o tipo de identificação do Título.</param>
        /// <returns>A instância atualizada de Registro2000 com a TipoTitulo atualizado.</returns>
        public Registro2000 ComTipoTitulo(string tipotitulo)
        {
            TipoTitulo = tipotitulo;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza IdentificacaoTitulo na instância atual de Registro2000.
        /// </summary>
        /// <param name="identificacaotitulo">String contendo o número de identificação do título.</param>
        /// <returns>A instância atualizada de Registro2000 com a IdentificacaoTitulo atualizado.</returns>
        public Registro2000 ComIdentificacaoTitulo(string identificacaotitulo)
        {
            IdentificacaoTitulo = identificacaotitulo;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza InscricaoEstadualCliente na instância atual de Registro2000.
        /// </summary>
        /// <param name="inscricaoestadualcliente">String contendo a inscrição estadual do cliente.</param>
        /// <returns>A instância atualizada de Registro2000 com a InscricaoEstadualCliente atualizado.</returns>
        public Registro2000 ComInscricaoEstadualCliente(string inscricaoestadualcliente)
        {
            InscricaoEstadualCliente = inscricaoestadualcliente;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza InscricaoMunicipalCliente na instância atual de Registro2000.
        /// </summary>
        /// <param name="inscricaomunicipalcliente">String contendo a inscrição municipal do cliente.</param>
        /// <returns>A instância atualizada de Registro2000 com a InscricaoMunicipalCliente atualizado.</returns>
        public Registro2000 ComInscricaoMunicipalCliente(string inscricaomunicipalcliente)
        {
            InscricaoMunicipalCliente = inscricaomunicipalcliente;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ChaveAcessoNFe na instância atual de Registro2000.
        /// </summary>
        /// <param name="chaveacessonfe">String contendo a chave da NFe/NFCe.</param>
        /// <returns>A instância atualizada de Registro2000 com a ChaveAcessoNFe atualizado.</returns>
        public Registro2000 ComChaveAcessoNFe(string chaveacessonfe)
        {
            ChaveAcessoNFe = chaveacessonfe;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoRecolhimentoFethab na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigorecolhimentofethab">String contendo o código do recolhimento FETHAB.</param>
        /// <returns>A instância atualizada de Registro2000 com o CodigoRecolhimentoFethab atualizado.</returns>
        public Registro2000 ComCodigoRecolhimentoFethab(string codigorecolhimentofethab)
        {
            CodigoRecolhimentoFethab = codigorecolhimentofethab;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ResponsavelRecolhimentoFethab na instância atual de Registro2000.
        /// </summary>
        /// <param name="responsavelrecolhimentofethab">String contendo o responsavel pelo recolhimento FETHAB (Mato Grosso).</param>
        /// <returns>A instância atualizada de Registro2000 com a ResponsavelRecolhimentoFethab atualizado.</returns>
        public Registro2000 ComResponsavelRecolhimentoFethab(string responsavelrecolhimentofethab)
        {
            ResponsavelRecolhimentoFethab = responsavelrecolhimentofethab;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza TipoCte na instância atual de Registro2000.
        /// </summary>
        /// <param name="tipocte">Enum contendo o tipo do CTE.</param>
        /// <returns>A instância atualizada de Registro2000 com o TipoCte atualizado.</returns>
        public Registro2000 ComTipoCte(TipoCte tipocte)
        {
            // The line carries the enum's underlying integer, obtained by a cast. Renumbering the
            // TipoCte members therefore changes the exported value.
            TipoCte = tipocte;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CteReferencia na instância atual de Registro2000.
        /// </summary>
        /// <param name="ctereferencia">String contendo a chave de acesso do CTe de referência.</param>
        /// <returns>A instância atualizada de Registro2000 com o CteReferencia atualizado.</returns>
        public Registro2000 ComCteReferencia(string ctereferencia)
        {
            CteReferencia = ctereferencia;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CodigoInformacaoComplementar na instância atual de Registro2000.
        /// </summary>
        /// <param name="codigoinformacaocomplementar">String contendo o código da tabela de informações complementares fiscais.</param>
        /// <returns>A instância atualizada de Registro2000 com o CodigoInformacaoComplementar atualizado.</returns>
        public Registro2000 ComCodigoInformacaoComplementar(string codigoinformacaocomplementar)
        {
            CodigoInformacaoComplementar = codigoinformacaocomplementar;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza InformacoesComplementares na instância atual de Registro2000.
        /// </summary>
        /// <param name="informacoescomplementares">String contendo as informações complementares de interesse do Fisco.</param>
        /// <returns>A instância atualizada de Registro2000 com a InformacoesComplementares atualizado.</returns>
        public Registro2000 ComInformacoesComplementares(string informacoescomplementares)
        {
            InformacoesComplementares = informacoescomplementares;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CstPisCofins na instância atual de Registro2000.
        /// </summary>
        /// <param name="cstpiscofins">Inteiro contendo o código de Situação Tributária da PIS/COFINS.</param>
        /// <returns>A instância atualizada de Registro2000 com o CstPisCofins atualizado.</returns>
        public Registro2000 ComCstPisCofins(int cstpiscofins)
        {
            // An int written with no decimal places, so the caller cannot keep a leading zero in
            // this code.
            CstPisCofins = cstpiscofins;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza NaturezaReceita na instância atual de Registro2000.
        /// </summary>
        /// <param name="naturezareceita">String contendo a natureza da Receita</param>
        /// <returns>A instância atualizada de Registro2000 com o NaturezaReceita atualizado.</returns>
        public Registro2000 ComNaturezaReceita(string naturezareceita)
        {
            NaturezaReceita = naturezareceita;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ValorServicosItensPisCofins na instância atual de Registro2000.
        /// </summary>
        /// <param name="valorservicositenspiscofins">Decimal contendo o Valor dos Serviços/Itens da PIS/COFINS.</param>
        /// <returns>A instância atualizada de Registro2000 com o ValorServicosItensPisCofins atualizado.</returns>
        public Registro2000 ComValorServicosItensPisCofins(decimal valorservicositenspiscofins)
        {
            ValorServicosItensPisCofins = valorservicositenspiscofins;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza BaseCalculoPisCofins na instância atual de Registro2000.
        /// </summary>
        /// <param name="basecalculopiscofins">Decimal contendo a base de Cálculo da PIS/COFINS.</param>
        /// <returns>A instância atualizada de Registro2000 com o BaseCalculoPisCofins atualizado.</returns>
        public Registro2000 ComBaseCalculoPisCofins(decimal basecalculopiscofins)
        {
            BaseCalculoPisCofins = basecalculopiscofins;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza AliquotaPis na instância atual de Registro2000.
        /// </summary>
        /// <param name="aliquotapis">Decimal contendo a aliquota da contribuição para o PIS.</param>
        /// <returns>A instância atualizada de Registro2000 com a AliquotaPis atualizado.</returns>
        public Registro2000 ComAliquotaPis(decimal aliquotapis)
        {
            // Written with two decimal places, the same as the money amounts.
            AliquotaPis = aliquotapis;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza AliquotaCofins na instância atual de Registro2000.
        /// </summary>
        /// <param name="aliquotacofins">Decimal contendo a aliquota da contribuição para o COFINS.</param>
        /// <returns>A instância atualizada de Registro2000 com a AliquotaCofins atualizado.</returns>
        public Registro2000 ComAliquotaCofins(decimal aliquotacofins)
        {
            // Written with two decimal places, the same as AliquotaPis.
            AliquotaCofins = aliquotacofins;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza QuantidadeKwh na instância atual de Registro2000.
        /// </summary>
        /// <param name="quantidadekwh">String contendo O total dos Kwh Lançados na Nota.</param>
        /// <returns>A instância atualizada de Registro2000 com a QuantidadeKwh atualizado.</returns>
        public Registro2000 ComQuantidadeKwh(string quantidadekwh)
        {
            // Kept as text and written through the alphanumeric formatter, not as a number.
            QuantidadeKwh = quantidadekwh;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza CstIpi na instância atual de Registro2000.
        /// </summary>
        /// <param name="cstipi">String contendo o Código de Situação Tributária do IPI.</param>
        /// <returns>A instância atualizada de Registro2000 com a CstIpi atualizado.</returns>
        public Registro2000 ComCstIpi(string cstipi)
        {
            CstIpi = cstipi;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza TipoAssinante na instância atual de Registro2000.
        /// </summary>
        /// <param name="tipoassinante">String contendo o Tipo Assinante.</param>
        /// <returns>A instância atualizada de Registro2000 com o TipoAssinante atualizado.</returns>
        public Registro2000 ComTipoAssinante(string tipoassinante)
        {
            TipoAssinante = tipoassinante;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza TipoCreditoAcumulado na instância atual de Registro2000.
        /// </summary>
        /// <param name="tipocreditoacumulado">String contendo o Tipo de Crédito Acumulado.</param>
        /// <returns>A instância atualizada de Registro2000 com oTipoCreditoAcumulado atualizado.</returns>
        public Registro2000 ComTipoCreditoAcumulado(string tipocreditoacumulado)
        {
            TipoCreditoAcumulado = tipocreditoacumulado;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza LancamentoScp na instância atual de Registro2000.
        /// </summary>
        /// <param name="lancamentoscp">String contendo o Lançamento Scp.</param>
        /// <returns>A instância atualizada de Registro2000 com o LancamentoScp atualizado.</returns>
        public Registro2000 ComLancamentoScp(string lancamentoscp)
        {
            LancamentoScp = lancamentoscp;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza PeriodoPrestacaoServico na instância atual de Registro2000.
        /// </summary>
        /// <param name="periodoprestacaoservico">String contendo o código da periodicidade do serviço prestado, também conhecido como talão.</param>
        /// <returns>A instância atualizada de Registro2000 com o PeriodoPrestacaoServico atualizado.</returns>
        public Registro2000 ComPeriodoPrestacaoServico(string periodoprestacaoservico)
        {
            // Stored as passed. The choice between the period code and the initial/final dates is
            // left to the caller, and no rule here ties the three fields together.
            PeriodoPrestacaoServico = periodoprestacaoservico;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza PeriodoPrestacaoServicoDataInicial na instância atual de Registro2000.
        /// </summary>
        /// <param name="periodoprestacaoservicodatainicial">String contendo a data inicial para prestação de serviço não talão em caso de não informação no campo PeriodoPrestacaoServico(2000_494).</param>
        /// <returns>A instância atualizada de Registro2000 com o PeriodoPrestacaoServicoDataInicial atualizado.</returns>
        public Registro2000 ComPeriodoPrestacaoServicoDataInicial(string periodoprestacaoservicodatainicial)
        {
            // Kept as text, so the caller supplies the AAAAMMDD form. No date conversion is done
            // here.
            PeriodoPrestacaoServicoDataInicial = periodoprestacaoservicodatainicial;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza PeriodoPrestacaoServicoDataFinal na instância atual de Registro2000.
        /// </summary>
        /// <param name="periodoprestacaoservicodatafinal">String contendo a data final para prestação de serviço não talão.</param>
        /// <returns>A instância atualizada de Registro2000 com o PeriodoPrestacaoServicoDataFinal atualizado.</returns>
        public Registro2000 ComPeriodoPrestacaoServicoDataFinal(string periodoprestacaoservicodatafinal)
        {
            // Same rule as the initial date: the AAAAMMDD text is written as passed.
            PeriodoPrestacaoServicoDataFinal = periodoprestacaoservicodatafinal;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza EmissaoPropria na instância atual de Registro2000.
        /// </summary>
        /// <param name="emissaoPropria">Bool indicando se o Emitente é Proprio.</param>
        /// <returns>A instância atualizada de Registro2000 com o EmissaoPropria atualizado.</returns>
        public Registro2000 ComEmissaoPropria(bool emissaoPropria)
        {
            // Only this flag is stored. The "P"/"T" letter is derived when Emitente is read.
            _emissaoPropria = emissaoPropria;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Pedagio na instância atual de Registro2000.
        /// </summary>
        /// <param name="pedagio">Decimal contendo o Valor do Pedágio.</param>
        /// <returns>A instância atualizada de Registro2000 com o Pedagio atualizado.</returns>
        public Registro2000 ComPedagio(decimal pedagio)
        {
            Pedagio = pedagio;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Ipi na instância atual de Registro2000.
        /// </summary>
        /// <param name="ipi">Decimal contendo o Valor do Ipi.</param>
        /// <returns>A instância atualizada de Registro2000 com o Ipi atualizado.</returns>
        public Registro2000 ComIpi(decimal ipi)
        {
            Ipi = ipi;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza IcmsST na instância atual de Registro2000.
        /// </summary>
        /// <param name="icmsst">Decimal contendo o Valor do ICMS-ST.</param>
        /// <returns>A instância atualizada de Registro2000 com o IcmsST atualizado.</returns>
        public Registro2000 ComIcmsST(decimal icmsst)
        {
            IcmsST = icmsst;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza TipoServicoEfdReinf na instância atual de Registro2000.
        /// </summary>
        /// <param name="tiposervicoefdreinf">String contendo o Tipo de Serviço EFD REINF.</param>
        /// <returns>A instância atualizada de Registro2000 com o TipoServicoEfdReinf atualizado.</returns>
        public Registro2000 ComTipoServicoEfdReinf(string tiposervicoefdreinf)
        {
            TipoServicoEfdReinf = tiposervicoefdreinf;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza TipoAtendimento na instância atual de Registro2000.
        /// </summary>
        /// <param name="tipoatendimento">String contendo o Tipo de Atendimento - Pessoa Física.</param>
        /// <returns>A instância atualizada de Registro2000 com o TipoAtendimento atualizado.</returns>
        public Registro2000 ComTipoAtendimento(string tipoatendimento)
        {
            TipoAtendimento = tipoatendimento;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza ConsumidorFinal na instância atual de Registro2000.
        /// </summary>
        /// <param name="consumidorfinal">Bool indicando se o Destinatário/Tomador é Consumidor Final.</param>
        /// <returns>A instância atualizada de Registro2000 com o ConsumidorFinal atualizado.</returns>
        public Registro2000 ComConsumidorFinal(bool consumidorfinal)
        {
            // Only this flag is stored. The 1/0 value is derived when ConsumidorFinal is read.
            _consumidorFinal = consumidorfinal;

            return Build();
        }
        /// <summary>
        /// Cria/Atualiza Registro2010 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2010">Conjunto de registros do tipo 2010 - Itens de CTe.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2010 atualizado.</returns>
        public Registro2000 ComRegistro2010(IEnumerable<Registro2010> registro2010)
        {
            // The sequence reference is stored as given, and null is accepted. ObterLinha never
            // reads any of the Registro2xxx sequences, so none of them change the line this record
            // produces.
            Registro2010 = registro2010;

            return Build();
        }
        /// <summary>
        /// Cria/Atualiza Registro2020 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2020">Conjunto de registros do tipo 2020 - Itens que compõem a prestação de serviço.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2020 atualizado.</returns>
        public Registro2000 ComRegistro2020(IEnumerable<Registro2020> registro2020)
        {
            Registro2020 = registro2020;

            return Build();
        }
        /// <summary>
        /// Cria/Atualiza Registro2030 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2030">Conjunto de registros do tipo 2030 - NFe referenciadas por esta NFe.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2030 atualizado.</returns>
        public Registro2000 ComRegistro2030(IEnumerable<Registro2030> registro2030)
        {
            Registro2030 = registro2030;

            return Build();
        }
        /// <summary>
        /// Cria/Atualiza Registro2050 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2050">Conjunto de registros do tipo 2050 - Complemento do Motorista.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2050 atualizado.</returns>
        public Registro2000 ComRegistro2050(IEnumerable<Registro2050> registro2050)
        {
            Registro2050 = registro2050;

            return Build();
        }
        /// <summary>
        /// Cria/Atualiza Registro2060 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2060">Conjunto de registros do tipo 2060 - Complemento da Ferrovia.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2060 atualizado.</returns>
        public Registro2000 ComRegistro2060(IEnumerable<Registro2060> registro2060)
        {
            Registro2060 = registro2060;

            return Build();
        }
        /// <summary>
        /// Cria/Atualiza Registro2081 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2081">Conjunto de registros do tipo 2081 - Série CFop da NF seriada/intervalo de CFOP.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2081 atualizado.</returns>
        public Registro2000 ComRegistro2081(IEnumerable<Registro2081> registro2081)
        {
            // Same as the other sub-record setters: the reference is kept, not copied. Nothing
            // here checks it against NumeroDocumento or NumeroDocumentoFinal.
            Registro2081 = registro2081;

            return Build();
        }
        /// <summary>
        /// Cria/Atualiza Registro2082 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2082">Conjunto de registros do tipo 2082 - Série CFop de fatura seriada.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2082 atualizado.</returns>
        public Registro2000 ComRegistro2082(IEnumerable<Registro2082> registro2082)
        {
            Registro2082 = registro2082;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2090 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2090">Conjunto de registros do tipo 2090 - Grupo GIA.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2090 atualizado.</returns>
        public Registro2000 ComRegistro2090(IEnumerable<Registro2090> registro2090)
        {
            Registro2090 = registro2090;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2091 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2091">Conjunto de registros do tipo 2091 - Ressarcimento de Substituição Tributária.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2091 atualizado.</returns>
        public Registro2000 ComRegistro2091(IEnumerable<Registro2091> registro2091)
        {
            Registro2091 = registro2091;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2094 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2094">Conjunto de registros do tipo 2094 - Ressarcimento ICMS-ST (Recp. Fato Gerador e R$).</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2094 atualizado.</returns>
        public Registro2000 ComRegistro2094(IEnumerable<Registro2094> registro2094)
        {
            Registro2094 = registro2094;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2095 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2095">Conjunto de registros do tipo 2095 - Operações Interestaduais - Consumidor Final.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2095 atualizado.</returns>
        public Registro2000 ComRegistro2095(IEnumerable<Registro2095> registro2095)
        {
            Registro2095 = registro2095;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2097 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2097">Conjunto de registros do tipo 2097 - Subcontratação.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2097 atualizado.</returns>
        public Registro2000 ComRegistro2097(IEnumerable<Registro2097> registro2097)
        {
            Registro2097 = registro2097;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2098 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2098">Conjunto de registros do tipo 2098 - Contrato ICMS-ST.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2098 atualizado.</returns>
        public Registro2000 ComRegistro2098(IEnumerable<Registro2098> registro2098)
        {
            Registro2098 = registro2098;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2100 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2100">Conjunto de registros do tipo 2100 - Lançamentos Auxiliares.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2100 atualizado.</returns>
        public Registro2000 ComRegistro2100(IEnumerable<Registro2100> registro2100)
        {
            Registro2100 = registro2100;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2101 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2101">Conjunto de registros do tipo 2101 - Lançamentos Auxiliares -FCP-ST.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2101 atualizado.</returns>
        public Registro2000 ComRegistro2101(IEnumerable<Registro2101> registro2101)
        {
            Registro2101 = registro2101;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2110 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2110">Conjunto de registros do tipo 2110 - Valores Fiscais (Resumo).</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2110 atualizado.</returns>
        public Registro2000 ComRegistro2110(IEnumerable<Registro2110> registro2110)
        {
            Registro2110 = registro2110;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2120 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2120">Conjunto de registros do tipo 2120 - GARE-ICMS.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2120 atualizado.</returns>
        public Registro2000 ComRegistro2120(IEnumerable<Registro2120> registro2120)
        {
            Registro2120 = registro2120;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2130 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2130">Conjunto de registros do tipo 2130 - Composição do Fato Gerador.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2130 atualizado.</returns>
        public Registro2000 ComRegistro2130(IEnumerable<Registro2130> registro2130)
        {
            Registro2130 = registro2130;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2150 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2150">Conjunto de registros do tipo 2150 - Cupom fiscal referenciado.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2150 atualizado.</returns>
        public Registro2000 ComRegistro2150(IEnumerable<Registro2150> registro2150)
        {
            Registro2150 = registro2150;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2180 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2180">Conjunto de registros do tipo 2180 - Registro de Serviço de Transporte de Passageiro.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2180 atualizado.</returns>
        public Registro2000 ComRegistro2180(IEnumerable<Registro2180> registro2180)
        {
            Registro2180 = registro2180;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2190 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2190">Conjunto de registros do tipo 2190 - CIAP.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2190 atualizado.</returns>
        public Registro2000 ComRegistro2190(IEnumerable<Registro2190> registro2190)
        {
            Registro2190 = registro2190;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2200 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2200">Conjunto de registros do tipo 2200 - Dados do transportador/Ferrovia.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2200 atualizado.</returns>
        public Registro2000 ComRegistro2200(IEnumerable<Registro2200> registro2200)
        {
            Registro2200 = registro2200;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2300 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2300">Conjunto de registros do tipo 2300 - Parcela de serviço NTS.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2300 atualizado.</returns>
        public Registro2000 ComRegistro2300(IEnumerable<Registro2300> registro2300)
        {
            Registro2300 = registro2300;

            return Build();
        }

        /// <summary>
        /// Cria/Atualiza Registro2500 na instância atual de Registro2000.
        /// </summary>
        /// <param name="registro2500">Conjunto de registros do tipo 2500 - CIAP.</param>
        /// <returns>A instância atualizada de Registro2000 com o Registro2500 atualizado.</returns>
        public Registro2000 ComRegistro2500(IEnumerable<Registro2500> registro2500)
        {
            Registro2500 = registro2500;

            return Build();
        }

        #endregion

        /// <summary>
        /// Retorna a linha do registro formatada para gravação em arquivo de texto.
        /// </summary>
        /// <returns>String contendo os campos na instância de Registro2000 concatenadas e formatadas para gravação em arquivo de texto.</returns>
        public string ObterLinha()
        {
            // Field order in this expression is the field order of the exported line. Moving,
            // adding or removing one call shifts every field after it. Amounts use two decimal
            // places and dates use "dd/MM/yyyy". String-typed values, including those holding
            // amounts or dates, go through the alphanumeric formatter unchanged in form. Derived
            // members (ModalidadeFrete, CodigoModeloDocumentoFiscal, TipoServico, Emitente,
            // ConsumidorFinal) are evaluated at this moment, not when their backing values were
            // set. TipoServico always writes 1, whatever the other fields hold. None of the
            // Registro2xxx sequences take part in this line.
            var linha = Formatos.FormatarAlfanumerico(Tipo) +
                        Formatos.FormatarAlfanumerico(CodigoEspecie) +
                        Formatos.FormatarAlfanumerico(InscricaoCliente) +
                        Formatos.FormatarAlfanumerico(CodigoAcumulador) +
                        Formatos.FormatarNumerico(Cfop) +
                        Formatos.FormatarAlfanumerico(CodigoExclusaoDief) +
                        Formatos.FormatarAlfanumerico(SiglaEstadoCliente) +
                        Formatos.FormatarAlfanumerico(Segmento) +
                        Formatos.FormatarNumerico(NumeroDocumento) +
                        Formatos.FormatarAlfanumerico(Serie) +
                        Formatos.FormatarNumerico(NumeroDocumentoFinal) +
                        Formatos.FormatarData(DataSaida, "dd/MM/yyyy") +
                        Formatos.FormatarData(DataEmissao, "dd/MM/yyyy") +
                        Formatos.FormatarNumerico(ValorContabil,2) +
                        Formatos.FormatarNumerico(ValorExclusaoDief,2) +
                        Formatos.FormatarAlfanumerico(Observacao) +
                        Formatos.FormatarAlfanumerico(CodigoMunicipio) +
                        Formatos.FormatarAlfanumerico(ModalidadeFrete) +
                        Formatos.FormatarAlfanumerico(CfopEstendidoSE) +
                        Formatos.FormatarAlfanumerico(CodigoTransferenciaCreditoRS) +
                        Formatos.FormatarAlfanumerico(CodigoObservacao) +
                        Formatos.FormatarAlfanumerico(DataVistoNotasTransCreditoIcms) +
                        Formatos.FormatarAlfanumerico(CodigoAntecipacaoTributaria) +
                        Formatos.FormatarAlfanumerico(FatoGeradorCrf) +
                        Formatos.FormatarAlfanumerico(FatoGeradorCosirf) +
                        Formatos.FormatarAlfanumerico(FatoGeradorIrrfp) +
                        Formatos.FormatarAlfanumerico(TipoReceita) +
                        Formatos.FormatarNumerico(ValorFrete, 2) +
                        Formatos.FormatarNumerico(ValorSeguro, 2) +
                        Formatos.FormatarNumerico(ValorDespesasAcessorias, 2) +
                        Formatos.FormatarNumerico(ValorProdutos, 2) +
                        Formatos.FormatarAlfanumerico(ValorBaseCalculoIcmsSt) +
                        Formatos.FormatarNumerico(OutrasSaidas,2) +
                        Formatos.FormatarNumerico(OutrasIsentas,2) +
                        Formatos.FormatarNumerico(SaidasIsentasCupomFiscal,2) +
                        Formatos.FormatarNumerico(SaidasIsentasNFMod02, 2) +
                        Formatos.FormatarNumerico(CodigoModeloDocumentoFiscal) +
                        Formatos.FormatarAlfanumerico(CodigoFiscalPrestacaoServico) +
                        Formatos.FormatarNumerico(CodigoSituacaoTributaria) +
                        Formatos.FormatarAlfanumerico(Subserie) +
                        Formatos.FormatarAlfanumerico(TipoTitulo) +
                        Formatos.FormatarAlfanumerico(IdentificacaoTitulo) +
                        Formatos.FormatarAlfanumerico(InscricaoEstadualCliente) +
                        Formatos.FormatarAlfanumerico(InscricaoMunicipalCliente) +
                        Formatos.FormatarAlfanumerico(ChaveAcessoNFe) +
                        Formatos.FormatarAlfanumerico(CodigoRecolhimentoFethab) +
                        Formatos.FormatarAlfanumerico(ResponsavelRecolhimentoFethab) + 
                        Formatos.FormatarNumerico((int)TipoCte) +
                        Formatos.FormatarAlfanumerico(CteReferencia) +
                        Formatos.FormatarAlfanumerico(CodigoInformacaoComplementar) +
                        Formatos.FormatarAlfanumerico(InformacoesComplementares) +
                        Formatos.FormatarNumerico(CstPisCofins) +
                        Formatos.FormatarAlfanumerico(NaturezaReceita) +
                        Formatos.FormatarNumerico(ValorServicosItensPisCofins,2) +
                        Formatos.FormatarNumerico(BaseCalculoPisCofins,2) +
                        Formatos.FormatarNumerico(AliquotaPis,2) +
                        Formatos.FormatarNumerico(AliquotaCofins,2) +
                        Formatos.FormatarAlfanumerico(QuantidadeKwh) +
                        Formatos.FormatarAlfanumerico(CstIpi) +
                        Formatos.FormatarAlfanumerico(TipoAssinante) +
                        Formatos.FormatarAlfanumerico(TipoCreditoAcumulado) +
                        Formatos.FormatarAlfanumerico(LancamentoScp) +
                        Formatos.FormatarAlfanumerico(PeriodoPrestacaoServico) +
                        Formatos.FormatarAlfanumerico(PeriodoPrestacaoServicoDataInicial) +
                        Formatos.FormatarAlfanumerico(PeriodoPrestacaoServicoDataFinal) +
                        Formatos.FormatarNumerico(TipoServico) +
                        Formatos.FormatarAlfanumerico(Emitente) +
                        Formatos.FormatarNumerico(Pedagio,2) +
                        Formatos.FormatarNumerico(Ipi,2) +
                        Formatos.FormatarNumerico(IcmsST,2) +
                        Formatos.FormatarAlfanumerico(TipoServicoEfdReinf) +
                        Formatos.FormatarAlfanumerico(TipoAtendimento) +
                        Formatos.FormatarNumerico(ConsumidorFinal) +
                        Formatos.Delimitador;

            // One line for this record only, closed by Formatos.Delimitador. Calling this again
            // after further With calls on the same instance produces a line with the newer values.
            return linha;
        }
    }
}
