/*
 * Keys for application settings, one explicit integer per member from 0 to 122 with no gaps.
 * Members up to 47 carry Description display texts except values 23 and 24; members from 48 onward
 * carry none. Several later members have names close to earlier ones yet distinct values, so a
 * lookup by one key never finds data stored under the other. Because values are explicit,
 * reordering lines keeps numbers stable, but changing a number changes what any stored or compared
 * value maps to.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Configuracoes
    {
        [Description("Casas decimais no valor unitário")]
        CasasDecimaisUnitario = 0,

        [Description("Casas decimais na quantidade")]
        CasasDecimaisQuantidade = 1,

        [Description("Informação no código de barras")]
        InformacaoCodigoBarras = 2,

        /// <summary>
        /// DefinirNumeroNotaFiscalEntrada (30) has this same Description text, so the text alone
        /// cannot tell the two apart; go by member or value.
        /// </summary>
        [Description("Definir número da nota fiscal")]
        DefinirNumeroNotaFiscalSaida = 3,

        [Description("Definir número da nota fiscal consumidor")]
        DefinirNumeroNotaFiscalConsumidorSaida = 4,

        [Description("Observações para notas fiscais")]
        ObservacaoNotaFiscal = 5,

        [Description("CFOP padrão para os produtos")]
        CfopSaidaPadraoProdutos = 6,

        [Description("CFOP padrão para os serviços")]
        CfopSaidaPadraoServicos = 7,

        [Description("Imprimir detalhe da venda - NFCe")]
        ImprimirDetalheDaVendaNfce = 8,

        [Description("Permitir estoque negativo")]
        PermitirEstoqueNegativo = 9,

        [Description("Solicitar cliente no início do cupom fiscal")]
        SolicitarClienteNoInicioDoCupom = 10,

        [Description("Solicitar atendente no início do cupom fiscal")]
        SolicitarAtendenteNoInicioDoCupom = 11,

        [Description("Imprimir carnê na venda a prazo")]
        ImprimirCarneNaVendaPrazo = 12,

        [Description("Assunto e corpo padrão para envio de e-mail da Nf-e")]
        AssuntoECorpoEmailNfe = 13,

        [Description("Assunto e corpo padrão para envio de e-mail da Nfc-e")]
        AssuntoECorpoEmailNfce = 14,

        [Description("Assunto e corpo padrão para envio de e-mail da CC-e")]
        AssuntoECorpoEmailCce = 15,

        [Description("Assunto e corpo padrão para envio de e-mail do Cfe-Sat")]
        AssuntoECorpoEmailCfeSat = 16,

        [Description("Linha 1(um) do rodapé do documento fiscal")]
        MensagemFiscalLinha1 = 17,

        [Description("Linha 2(dois) do rodapé do documento fiscal")]
        MensagemFiscalLinha2 = 18,

        [Description("PayGo")]
        PayGo = 19,

        [Description("Cappta")]
        Cappta = 20,

        [Description("GetCard")]
        GetCard = 21,

        [Description("SiTef")]
        SiTef = 22,

        /// <summary>
        /// This member and the next lack a Description, unlike their neighbours, so description
        /// lookups return nothing for values 23 and 24.
        /// </summary>
        CancelarReservaAutomaticamenteApos = 23,

        IntervaloProximidadeReservas = 24,

        [Description("Verificar não consumo em intervalos de (minutos)")]
        VerificarNaoConsumo = 25,

        [Description("Definir tabela de preço padrão")]
        TabelaDePrecoPdv = 26,

        [Description("Tipo de impressão do danfe")]
        TipoImpressaoDanfe = 27,

        [Description("Usar impresso de 40 colunas para o delivery")]
        UsarImpresso40ColunasDelivery = 28,

        [Description("Gerar CEST no XML da NFe")]
        GerarCestXml = 29,

        [Description("Definir número da nota fiscal")]
        DefinirNumeroNotaFiscalEntrada = 30,

        [Description("CFOP padrão para notas de compra")]
        CfopEntradaPadrao = 31,

        [Description("Imprimir recibo em impressora não fiscal (40 colunas)")]
        ImprimirReciboEmImpressoraNaoFiscal40Colunas = 32,

        /// <summary>
        /// TipoDoCalculoDeJuro (33), Juro (34), Multa (35) and Carencia (36) are separate keys from
        /// TipoCalculoJuros (122), PercentualJurosMes (109), PercentualMulta (110) and
        /// DiasDeCarenciaParaCalculoDeJurosMulta (87).
        /// </summary>
        [Description("Tipo do cálculo de juro")]
        TipoDoCalculoDeJuro = 33,

        [Description("Percentual de juros mensal")]
        Juro = 34,

        [Description("Percentual de multa")]
        Multa = 35,

        [Description("Dias de carência para cobrança de multa e juros")]
        Carencia = 36,

        /// <summary>
        /// PlanoContasReceber, CentroCustoReceber, PlanoContasPagar and CentroCustoPagar (37 to 40)
        /// are separate keys from PlanoContaSaida (112), CentroCustoSaida (52), PlanoContaEntrada
        /// (111) and CentroCustoEntrada (51).
        /// </summary>
        [Description("Plano de contas padrão para as parcelas geradas pela saída")]
        PlanoContasReceber = 37,

        [Description("Centro de custo padrão para as parcelas geradas pela saída")]
        CentroCustoReceber = 38,

        [Description("Plano de contas padrão para as parcelas geradas pela entrada")]
        PlanoContasPagar = 39,

        [Description("Centro de custo padrão para as parcelas geradas pela entrada")]
        CentroCustoPagar = 40,

        [Description("Assunto e corpo padrão para envio de e-mail dos boletos")]
        AssuntoECorpoEmailBoleto = 41,

        [Description("Assunto e corpo padrão para envio de e-mail para clientes inadimplentes")]
        AssuntoECorpoEmailClientesInadimplentes = 42,

        [Description("Assunto e corpo padrão para envio de e-mail para clientes adimplentes")]
        AssuntoECorpoEmailClientesAdimplentes = 43,

        [Description("Ampliar visualização")]
        AmpliarTexto = 44,

        [Description("Diretório de exportação dos arquivos para balanças")]
        DiretorioArquivoBalanca = 45,

        [Description("Diretório de exportação dos arquivos para consulta preços")]
        DiretorioArquivoConsultaPreco = 46,

        [Description("Imprimir duplicata única")]
        ImprimirDuplicataUnica = 47,
        /// <summary>
        /// From here to 122 members follow ordinal alphabetical order of name; adding one in its
        /// alphabetical place still needs a new value, since renumbering neighbours shifts their
        /// meaning.
        /// </summary>
        Abastecimentos = 48,
        CadastrosGerais = 49,
        /// <summary>
        /// Separate key from CasasDecimaisUnitario (0).
        /// </summary>
        CasasDecimaisValorUnitario = 50,
        CentroCustoEntrada = 51,
        CentroCustoSaida = 52,
        ConfigAutilitarios = 53,
        ConfigCaixas = 54,
        ConfigCheques = 55,
        ConfigClassificacao = 56,
        ConfigConvenios = 57,
        ConfigDiversas = 58,
        ConfigEstoque = 59,
        ConfigFaturamentos = 60,
        ConfigFechamentos = 61,
        ConfigFidelizacao = 62,
        ConfigFiscais = 63,
        ConfigImpressoras = 64,
        ConfigMeiosPagamentos = 65,
        ConfigNcm = 66,
        ConfigParcelasCartoes = 67,
        ConfigPedidoVendas = 68,
        ConfigPetroshop = 69,
        ConfigRegras = 70,
        ConfigRegrasTabelasPrecosMedia = 71,
        ConfigRegrasTabelasPrecosPonderada = 72,
        ConfigRelatorios = 73,
        ConfigServicosExe = 74,
        ConfigTanques = 75,
        ConfigTemposDeEspera = 76,
        ConfigTrocasTurno = 77,
        ConfigValidadeSenha = 78,
        ConfigVeiculos = 79,
        ConfigVendas = 80,
        ConfigVendasLubrificantes = 81,
        ConfigVouchers = 82,
        ConfiguracoesCartao = 83,
        ConfiguracoesConcentrador = 84,
        ConfiguracoesMatrix = 85,
        Contabil = 86,
        DiasDeCarenciaParaCalculoDeJurosMulta = 87,
        EntradaNota = 88,
        EntradaNotaCompra = 89,
        EntradaNotaServico = 90,
        EnviarEmailBoletoAutomaticamente = 91,
        Estoque = 92,
        Fechamento = 93,
        Financeiro = 94,
        Fiscal = 95,
        ImprimirComprovanteVendaDelivery40Colunas = 96,
        /// <summary>
        /// Separate key from ImprimirDetalheDaVendaNfce (8), as
        /// ImprimirDuplicataUnicaParaNfceNfeDanfe (98) is from ImprimirDuplicataUnica (47).
        /// </summary>
        ImprimirDetalheDaVendaNoCupomNfce = 97,
        ImprimirDuplicataUnicaParaNfceNfeDanfe = 98,
        /// <summary>
        /// Separate key from ImprimirReciboEmImpressoraNaoFiscal40Colunas (32), as
        /// ImprimirComprovanteVendaDelivery40Colunas (96) is from UsarImpresso40ColunasDelivery
        /// (28).
        /// </summary>
        ImprimirRecibo40Colunas = 99,
        /// <summary>
        /// Separate key from InformacaoCodigoBarras (2).
        /// </summary>
        InformacaoCodigoBarrasDANFE = 100,
        /// <summary>
        /// This and the next are separate keys from MensagemFiscalLinha1 and MensagemFiscalLinha2
        /// (17 and 18).
        /// </summary>
        MensagemTextoLivreDoCupomLinha1 = 101,
        MensagemTextoLivreDoCupomLinha2 = 102,
        /// <summary>
        /// The ModeloEmail keys, 103 to 107, are separate from the AssuntoECorpoEmail keys at 13 to
        /// 16 and 41 to 43.
        /// </summary>
        ModeloEmailCartaCorrecao = 103,
        ModeloEmailCobrancaAdimplente = 104,
        ModeloEmailCobrancaInadimplente = 105,
        ModeloEmailCupomFiscalEletronico = 106,
        ModeloEmailNotaFiscalEletronica = 107,
        OrientacaoDaDanfeParaAberturaEmitenteMdF = 108,
        PercentualJurosMes = 109,
        PercentualMulta = 110,
        PlanoContaEntrada = 111,
        PlanoContaSaida = 112,
        SequenciaMovimentacaoNfce = 113,
        SequenciaMovimentacaoNfe = 114,
        SequenciaMovimentacaoNfeEntrada = 115,
        /// <summary>
        /// This and the next are separate keys from SolicitarClienteNoInicioDoCupom (10) and
        /// SolicitarAtendenteNoInicioDoCupom (11).
        /// </summary>
        SolicitarInformarClienteAoAbrirDocumentoFiscal = 116,
        SolicitarInformarVendedorAoAbrirDocumentoFiscal = 117,
        /// <summary>
        /// Separate key from TabelaDePrecoPdv (26).
        /// </summary>
        TabelaPrecoPadrao = 118,
        /// <summary>
        /// These three Tempo keys are separate from CancelarReservaAutomaticamenteApos,
        /// IntervaloProximidadeReservas and VerificarNaoConsumo (23 to 25).
        /// </summary>
        TempoCancelarReservaAutomatico = 119,
        TempoIntervaloEntreReservas = 120,
        TempoNaoConsumoReservaAutomatico = 121,
        TipoCalculoJuros = 122
    }
}
