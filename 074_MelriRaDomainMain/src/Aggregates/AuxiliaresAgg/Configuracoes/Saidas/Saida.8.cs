using MelriRa.Domain.Core;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class Saida : GrupoConfiguracao
    {
        #region Constructor

        /// <summary>
        /// Leaves every setting null. A fresh instance cannot be passed as the source of
        /// AtualizarSaida until each setting has been assigned, because that method reads a member
        /// of each setting.
        /// </summary>
        public Saida()
        {
        }

        #endregion Constructor

        #region Propriedades

        /// <summary> Id. </summary>
        public int Id { get; set; }
        /// <summary> Identificação única dentro da instalação. </summary>
        public int IdInstalacao { get; set; }
        /// <summary> Mensagem que será impressa no rodapé dos orçamentos. </summary>
        public MensagemRodapeOrcamento MensagemRodapeOrcamento { get; set; }
        /// <summary> Preenche automaticamente a composição do produto quando lançado itens. </summary>
        public MontarComposicaoAutomaticamente MontarComposicaoAutomaticamente { get; set; }
        /// <summary> CFOP padrão de saída para CTe dentro do estado. </summary>
        public CfopPadraoCteOperacaoInterna CfopPadraoCteOperacaoInterna { get; set; }
        /// <summary> Natureza da operação padrão de saída para CTe dentro do estado. </summary>
        public NaturezaOperacaoPadraoCteOperacaoInterna NaturezaOperacaoPadraoCteOperacaoInterna { get; set; }
        /// <summary> CFOP padrão de saída para CTe outro estado. </summary>
        public CfopPadraoCteOperacaoInterestadual CfopPadraoCteOperacaoInterestadual { get; set; }
        /// <summary> Natureza da operação padrão de saída para CTe outro estado. </summary>
        public NaturezaOperacaoPadraoCteOperacaoInterestadual NaturezaOperacaoPadraoCteOperacaoInterestadual { get; set; }
        /// <summary> Natureza da operação padrão de saída. </summary>
        public NaturezaOperacaoPadrao NaturezaOperacaoPadrao { get; set; }
        /// <summary> Modalidade do frete padrão de saída. </summary>
        public ModalidadeFretePadrao ModalidadeFretePadrao { get; set; }
        /// <summary> Divide os itens adicionado na conferência da mesa na conta do cliente. </summary>
        public AgruparItensConferenciaMesaContaCliente AgruparItensConferenciaMesaContaCliente { get; set; }
        /// <summary> Agrupar itens na importação da pré-venda realizada no Ponto de Venda. </summary>
        public AgruparItensImportacaoPontoDeVendas AgruparItensImportacaoPontoDeVendas { get; set; }
        /// <summary> Transportadora padrão que será carregada nas saídas. </summary>
        public TransportadoraPadrao TransportadoraPadrao { get; set; }
        /// <summary> Número de vias padrão que será utilizado ao imprimir a pré-venda/orçamento. </summary>
        public NumeroViasPreVenda NumeroViasPreVenda { get; set; }
        /// <summary> Número de vias padrão que será utilizado ao imprimir o registro de venda. </summary>
        public NumeroViasRegistroVenda NumeroViasRegistroVenda { get; set; }
        /// <summary> Padrão de conta indicado. </summary>
        public ContaPadrao ContaPadrao { get; set; }
        /// <summary> Padrão de espécie de pagamento indicado. </summary>
        public EspeciePagamentoPadrao EspeciePagamentoPadrao { get; set; }
        /// <summary> Adicionar na observação da NFe os valores totais dos impostos Pis e Cofins. </summary>
        public AdicionarTotaisPisCofinsObservacaoNFe AdicionarTotaisPisCofinsObservacaoNFe { get; set; }
        /// <summary> Ao clicar em cliente consumidor, será gerada uma pré-venda com cliente selecionado. </summary>
        public IniciarDavComClienteConsumidor IniciarDavComClienteConsumidor { get; set; }
        /// <summary> Ao clicar em cliente consumidor, será gerada uma OS com cliente selecionado. </summary>
        public IniciarDavOsComClienteConsumidor IniciarDavOsComClienteConsumidor { get; set; }
        /// <summary> Ao clicar em cliente consumidor, será gerada um orçamento com cliente selecionado. </summary>
        public IniciarOrcamentoComClienteConsumidor IniciarOrcamentoComClienteConsumidor { get; set; }
        /// <summary> Solicitar a impressão ao finalizar a venda. </summary>
        public SolicitarImpressao SolicitarImpressao { get; set; }
        /// <summary> Imprimir nota promissória de 40 colunas. </summary>
        public ImprimirNotaPromissoria40Colunas ImprimirNotaPromissoria40Colunas { get; set; }
        /// <summary> Imprimir item resumido em 40 colunas. </summary>
        public ImprimirItemResumidoEm40Colunas ImprimirItemResumidoEm40Colunas { get; set; }
        /// <summary> Número iniciar da sequencia de delivery restaurante. </summary>
        public SequenciaDeliveryRestaurante SequenciaDeliveryRestaurante { get; set; }
        /// <summary> Imprimir mensagem no rodapé do ticket de troca. </summary>
        public MensagemRodapeTicketTroca MensagemRodapeTicketTroca { get; set; }
        /// <summary> Exibir a imagem do produto na saída de acordo com a imagem cadastrada no aplicativo gestão mobile. </summary>
        public ExibirImagemProduto ExibirImagemProduto { get; set; }
        /// <summary> Descontar o valor de ICMS Desonerado na venda. </summary>
        public DescontarValorIcmsDesonerado DescontarValorIcmsDesonerado { get; set; }
        /// <summary> Alertar o usuario quando o troco ultrapassar o valor estipulado. </summary>
        public AlertarUsuarioTrocoAcimaEstipulado AlertarUsuarioTrocoAcimaEstipulado { get; set; }
        /// <summary> Valor máximo para alertar o usuário quando o troco acima do valor estipulado. </summary>
        public TrocoEstipuladoAlertar TrocoEstipuladoAlertar { get; set; }
        /// <summary> Exigir a conferência do pagamento da nota manual para faturar. </summary>
        public ExigirConferenciaPagamentoNotaManual ExigirConferenciaPagamentoNotaManual { get; set; }
        /// <summary> Utilizar o painel de pedidos. </summary>
        public UtilizarPainelPedidos UtilizarPainelPedidos { get; set; }
        /// <summary> Alertar o usuário quando saída e pré-venda forem abertas automaticamente pelo código de barras de produto entregador. </summary>
        public AlertarUsuarioAbrirSaidaPreVendaProdutoEntregador AlertarUsuarioAbrirSaidaPreVendaProdutoEntregador { get; set; }
        /// <summary> Imprimir mensagem no rodapé do comprovante da conferência de mesa/conta. </summary>
        public MensagemRodapeConferenciaMesaConta MensagemRodapeConferenciaMesaConta { get; set; }
        /// <summary> Abrir nota manual automaticamente ao informar o código de barras. </summary>
        public AbrirPreVendaAutomaticamenteAoInformarCodigoBarras AbrirPreVendaAutomaticamenteAoInformarCodigoBarras { get; set; }
        /// <summary> Abrir nota manual automaticamente ao lançar item. </summary>
        public AbrirNotaManualAutomaticamenteAoLancarItem AbrirNotaManualAutomaticamenteAoLancarItem { get; set; }
        /// <summary> Sequência de rps/nota fiscal de serviço. </summary>
        public SequenciaRpsNFSe SequenciaRpsNfse { get; set; }
        /// <summary> Natureza Operação Padrão para o Mobile. </summary>
        public NaturezaOperacaoPadrao NaturezaOperacaoPadraoMobile { get; set; }
        /// <summary> CFOP Padrão | NFe Dentro do Estado - Mobile. </summary>
        public CfopPadraoNfeMobileDentroEstado CfopPadraoNfeMobileDentroEstado { get; set; }
        /// <summary> CFOP Padrão | NFe Fora do Estado - Mobile. </summary>
        public CfopPadraoNfeMobileForaEstado CfopPadraoNfeMobileForaEstado { get; set; }
        /// <summary> Município de carregamento padrão do Manisfesto Eletrônico de Documentos (MDFe). </summary>
        public MunicipioCarregamentoPadraoMdfe MunicipioCarregamentoPadraoMdfe { get; set; }
        /// <summary> Calcular peso e valor automáticos no Manisfesto Eletrônico de Documentos (MDFe). </summary>
        public CalcularPesoPrecoAutomaticoMdfe CalcularPesoPrecoAutomaticoMdfe { get; set; }
        /// <summary> Validar o estoque dos itens ao faturar. </summary>
        public ValidarEstoqueAoFaturar ValidarEstoqueAoFaturar { get; set; }
        /// <summary> Quantidade de linhas para avançar entre as vias do TEF ao imprimir. </summary>
        public QuantidadeLinhasAvancarEntreViasDoTef QuantidadeLinhasAvancarEntreViasDoTef { get; set; }
        /// <summary> Termo Autorização do Fretamento Padrão - CTE. </summary>
        public TermoAutorizacaoFretamentoPadraoCte TermoAutorizacaoFretamentoPadraoCte { get; set; }
        /// <summary> Número do Registro Estadual do Transportador Padrão - CTE. </summary>
        public NumeroRegistroEstadualPadraoCte NumeroRegistroEstadualPadraoCte { get; set; }
        /// <summary> Preencher o telefone e email do destinatário na NFe. </summary>
        public PreencherTelefoneEEmailDestinatarioNfe PreencherTelefoneEEmailDestinatarioNfe { get; set; }
        /// <summary> Permite usar o cliente consumidor na NFe. </summary>
        public PermitirUsarClienteConsumidorNfe PermitirUsarClienteConsumidorNfe { get; set; }
        /// <summary> Solicitar a utilizar o cashback acima do valor estipulado na NFe. </summary>
        public SolicitarUtilizarCashbackAcimaValorEstipuladoNfe SolicitarUtilizarCashbackAcimaValorEstipuladoNfe { get; set; }
        /// <summary> Valor estipulado para solicitar utilizar o cashback na NFe. </summary>
        public ValorEstipuladoSolicitarCashbackNfe ValorEstipuladoSolicitarCashbackNfe { get; set; }
        /// <summary> Modelo de email para comprovante de entrega. </summary>
        public ModeloEmailComprovanteEntrega ModeloEmailComprovanteEntrega { get; set; }
        /// <summary> Conta padrão de Conhecimento de Transporte. </summary>
        public ContaPadraoConhecimentoTransporte ContaPadraoConhecimentoTransporte { get; set; }
        /// <summary> Espécie de pagamento padrão Conhecimento de Transporte. </summary>
        public EspeciePagamentoPadraoConhecimentoTransporte EspeciePagamentoPadraoCte { get; set; }
        /// <summary> Configuração que permite imprimir a quantidade por item no fechamento de turno. </summary>
        public ImprimirItensVendidosFechamentoTurno ImprimirItensVendidosFechamentoTurno { get; set; }
        /// <summary> Configuração que contém as informações do IFood. </summary>
        public Ifood.Ifood Ifood { get; set; }
        /// <summary> Imprimir etiqueta de volume em folha contínua na tela menu "Controle de entregas". </summary>
        public ImprimirEtiquetaVolumeEmPapelContinuo ImprimirEtiquetaVolumeEmPapelContinuo { get; set; }
        /// <summary> Imprimir impresso com a impressão de 40 colunas no controle de entrega. </summary>
        public UsarImpresso40ColunasControleEntrega UsarImpresso40ColunasControleEntrega { get; set; }
        /// <summary> Imprimir via estabelecimento no carnê de venda a prazo. </summary>
        public ImprimirViaEstabelecimentoCarneVendaPrazo ImprimirViaEstabelecimentoCarneVendaPrazo { get; set; }
        /// <summary> Imprimir etiqueta de objeto em folha contínua na tela menu "Controle de entregas". </summary>
        public ImprimirEtiquetaObjetoEmPapelContinuo ImprimirEtiquetaObjetoEmPapelContinuo { get; set; }
        /// <summary> Criar agendamento para previsão de entrega do Dav/Os. </summary>
        public CriarAgendamentoParaPrevisaoEntregaDavOs CriarAgendamentoParaPrevisaoEntregaDavOs { get; set; }
        /// <summary> Número de vias padrão que será utilizado ao imprimir na venda delivery. </summary>
        public NumeroViasDelivery NumeroViasDelivery { get; set; }
        /// <summary> Solicitar a impressão ao finalizar a venda ou imprimir ticket de consulta. </summary>
        public SolicitarImpressaoTicketTroca SolicitarImpressaoTicketTroca { get; set; }
        /// <summary> Imprimir valor do crédito no ticket de troca. </summary>
        public ImprimirValorCreditoTicketTroca ImprimirValorCreditoTicketTroca { get; set; }
        /// <summary> Enviar email de boleto nfse para o mesmo email de destinatario. </summary>
        public EnviarBoletoNFSeNoMesmoEmail EnviarBoletoNFSeNoMesmoEmail { get; set; }
        /// <summary> Enviar email de boleto nfe e nfce para o mesmo email de destinatario. </summary>
        public EnviarBoletoNFeNFCeNoMesmoEmail EnviarBoletoNFeNFCeNoMesmoEmail { get; set; }
        /// <summary> Validade padrão para Orçamento. </summary>
        public ValidadePadraoOrcamento ValidadePadraoOrcamento { get; set; }
        /// <summary> Número de dias do prazo padrão para Dav e DavOs. </summary>
        public DiasPrazoPadraoDavDavOs DiasPrazoPadraoDavDavOs { get; set; }
        /// <summary> Quebrar linha na discriminação do serviço. </summary>
        public DeveQuebrarLinhaDiscriminacaoServico DeveQuebrarLinhaDiscriminacaoServico { get; set; }
        /// <summary> Ponto de sangria. </summary>
        public PontoDeSangria PontoDeSangria { get; set; }
        /// <summary> Valor estipulado para avisar o usuário para realizar a sangria. </summary>
        public ValorEstipuladoPontoDeSangria ValorEstipuladoPontoDeSangria { get; set; }
        /// <summary> Mensagem que será impressa no rodapé da pré-venda. </summary>
        public MensagemRodapePreVenda MensagemRodapePreVenda { get; set; }
        /// <summary> Imprimir os dados de pagamento na discriminação do serviço. </summary>
        public ImprimirDadosPagamentoNaDiscriminacaoServico ImprimirDadosPagamentoNaDiscriminacaoServico { get; set; }
        /// <summary> Os serviços iguais serão agrupados na nfse ao faturar Dav e DavOs. </summary>
        public AgruparServicosAoFaturarDavOs AgruparServicosAoFaturarDavOs { get; set; }
        /// <summary> Utilizar o painel de pedidos no módulo de Ponto de Venda. </summary>
        public UtilizarPainelPedidosPontoDeVenda UtilizarPainelPedidosPontoDeVenda { get; set; }
        /// <summary> Utilizar fonte maior ao imprimir o pedido no ambiente de produção. </summary>
        public UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao { get; set; }
        /// <summary> Utilizar o fundo preto nos itens, ao imprimir o pedido no ambiente de produção. </summary>
        public UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao { get; set; }
        /// <summary> Email para enviar as informações do sngpc. </summary>
        public EmailSngpcAnvisa EmailSngpcAnvisa { get; set; }
        /// <summary> Senha do email do sngpc. </summary>
        public SenhaSngpcAnvisa SenhaSngpcAnvisa { get; set; }
        /// <summary> Sequência do totem autoatendimento. </summary>
        public SequenciaTotemAutoatendimento SequenciaTotemAutoatendimento { get; set; }
        /// <summary> Número mínimo de caracteres que deve conter nas senhas. </summary>
        public NumeroMinimoSenha NumeroMinimoSenha { get; set; }
        /// <summary> Número de vias do comprovante para carteira digital. </summary>
        public NumeroViasComprovanteCarteiraDigital NumeroViasComprovanteCarteiraDigital { get; set; }
        /// <summary> Carregar quantidade específica de registros na busca de movimentações. </summary>
        public CarregarQuantidadeRegistrosBuscaMovimentacao CarregarQuantidadeRegistrosBuscaMovimentacao { get; set; }
        /// <summary> Quantidade de registros ao utilizar para carregar buscar de movimentações. </summary>
        public QuantidadeRegistrosCarregarBuscaMovimentacoes QuantidadeRegistrosCarregarBuscaMovimentacoes { get; set; }
        /// <summary> Objeto padrão da venda. </summary>
        public ObjetoPadrao ObjetoPadrao { get; set; }
        /// <summary> Imprimir Danfe NFCe em folha A4. </summary>
        public ImprimirDanfeNfceEmFolhaA4 ImprimirDanfeNfceEmFolhaA4 { get; set; }
        /// <summary> Número de vias do comprovante para farmácia popular. </summary>
        public NumeroViasComprovantePbm NumeroViasComprovantePbm { get; set; }
        /// <summary> Observação padrão para o contrato de locação. </summary>
        public ObservacaoContratoLocacaoPadrao ObservacaoContratoLocacaoPadrao { get; set; }
        /// <summary> Mostra a opção de importar todos os pedidos do Ponto de Venda pendentes em um único pedido na saída. </summary>
        public MostrarOpcaoImportarTodasPendentes MostrarOpcaoImportarTodasPendentes { get; set; }
        /// <summary> Permite fazer pré-venda com o cliente consumidor. </summary>
        public PermitirPreVendaComClienteConsumidor PermitirPreVendaComClienteConsumidor { get; set; }
        /// <summary> Imprimir saldo devedor após venda a prazo. </summary>
        public ImprimirSaldoDevedorAposVenda ImprimirSaldoDevedorAposVenda { get; set; }
        /// <summary> Imprimir cashback disponível no cliente após venda. </summary>
        public ImprimirCashbackDisponivelAposVenda ImprimirCashbackDisponivelAposVenda { get; set; }
        /// <summary> Imprimir o código do item impresso no ambiente de produção. </summary>
        public ImprimirCodigoItemImpressoAmbienteDeProducao ImprimirCodigoItemImpressoAmbienteDeProducao { get; set; }
        /// <summary> Imprimir o descrição ambiente impresso no ambiente de produção. </summary>
        public ImprimirDescricaoAmbienteImpressoAmbienteDeProducao ImprimirDescricaoAmbienteImpressoAmbienteDeProducao { get; set; }
        /// <summary> Mensagem para imprimir na via do estabelecimento em todas as vendas. </summary>
        public MensagemViaEstabelecimento MensagemViaEstabelecimento { get; set; }
        /// <summary> Limitar utilização do valor do cashback. </summary>
        public LimitarUtilizacaoValorCashback LimitarUtilizacaoValorCashback { get; set; }
        /// <summary> Porcentagem para limitar utilizar o valor de cashback da venda. </summary>
        public PercentualLimiteValorUtilizacaoCashBack PercentualLimiteValorUtilizacaoCashBack { get; set; }
        /// <summary> Imprimir imagem do produto no orçamento. </summary>
        public ImprimirImagemProdutoOrcamento ImprimirImagemProdutoOrcamento { get; set; }
        /// <summary> Solicitar a impressão de imagens a cada movimentação dos itens de venda antes de finalizar. </summary>
        public SolicitarImpressaoImagensItensMovimentacao SolicitarImpressaoImagensItensMovimentacao { get; set; }

        #endregion Propriedades

        #region Methods

        /// <summary>
        /// Overwrites this set's settings with those of the given set, rebuilding each one from the
        /// source's stored value. Id and IdInstalacao are not assigned here, so the target keeps
        /// its own identity and installation. The source must not be null, and neither may any
        /// setting it reads. A null there throws NullReferenceException partway through. Settings
        /// already assigned before the throw stay changed, so the target can end up as a mix of old
        /// and new values.
        /// </summary>
        public void AtualizarSaida(Saida saida)
        {
            // Each setting gets a new instance built from the source's value rather than the
            // source's own object. Later assignments to the source's properties therefore do not
            // show up here.
            this.MensagemRodapeOrcamento = new MensagemRodapeOrcamento(saida.MensagemRodapeOrcamento.Valor);
            this.MontarComposicaoAutomaticamente = new MontarComposicaoAutomaticamente(saida.MontarComposicaoAutomaticamente.Valor);
            // The CFOP settings are rebuilt from Cfop rather than Valor. A change to that member's
            // name on these types must be followed here.
            this.CfopPadraoCteOperacaoInterna = new CfopPadraoCteOperacaoInterna(saida.CfopPadraoCteOperacaoInterna.Cfop);
            // Reference settings carry an id property named after their type, not Valor. They are
            // copied through that id.
            this.NaturezaOperacaoPadraoCteOperacaoInterna = new NaturezaOperacaoPadraoCteOperacaoInterna(saida.NaturezaOperacaoPadraoCteOperacaoInterna.IdNaturezaOperacaoPadraoCteOperacaoInterna);
            this.CfopPadraoCteOperacaoInterestadual = new CfopPadraoCteOperacaoInterestadual(saida.CfopPadraoCteOperacaoInterestadual.Cfop);
            this.NaturezaOperacaoPadraoCteOperacaoInterestadual = new NaturezaOperacaoPadraoCteOperacaoInterestadual(saida.NaturezaOperacaoPadraoCteOperacaoInterestadual.IdNaturezaOperacaoPadraoCteOperacaoInterestadual);
            // This default and NaturezaOperacaoPadraoMobile share the NaturezaOperacaoPadrao type
            // but are kept as separate instances, so they can differ.
            this.NaturezaOperacaoPadrao = new NaturezaOperacaoPadrao(saida.NaturezaOperacaoPadrao.IdNaturezaOperacaoPadrao);
            this.ModalidadeFretePadrao = new ModalidadeFretePadrao(saida.ModalidadeFretePadrao.Valor);
            this.AgruparItensConferenciaMesaContaCliente = new AgruparItensConferenciaMesaContaCliente(saida.AgruparItensConferenciaMesaContaCliente.Valor);
            this.AgruparItensImportacaoPontoDeVendas = new AgruparItensImportacaoPontoDeVendas(saida.AgruparItensImportacaoPontoDeVendas.Valor);
            // Only the carrier id is carried over, not any loaded carrier data.
            this.TransportadoraPadrao = new TransportadoraPadrao(saida.TransportadoraPadrao.IdTransportadoraPadrao);
            this.NumeroViasPreVenda = new NumeroViasPreVenda(saida.NumeroViasPreVenda.Valor);
            this.NumeroViasRegistroVenda = new NumeroViasRegistroVenda(saida.NumeroViasRegistroVenda.Valor);
            // Copied by id, like the other account and payment-kind defaults.
            this.ContaPadrao = new ContaPadrao(saida.ContaPadrao.IdContaPadrao);
            this.EspeciePagamentoPadrao = new EspeciePagamentoPadrao(saida.EspeciePagamentoPadrao.IdEspeciePagamentoPadrao);
            this.AdicionarTotaisPisCofinsObservacaoNFe = new AdicionarTotaisPisCofinsObservacaoNFe(saida.AdicionarTotaisPisCofinsObservacaoNFe.Valor);
            this.IniciarDavComClienteConsumidor = new IniciarDavComClienteConsumidor(saida.IniciarDavComClienteConsumidor.Valor);
            this.IniciarDavOsComClienteConsumidor = new IniciarDavOsComClienteConsumidor(saida.IniciarDavOsComClienteConsumidor.Valor);
            this.IniciarOrcamentoComClienteConsumidor = new IniciarOrcamentoComClienteConsumidor(saida.IniciarOrcamentoComClienteConsumidor.Valor);
            this.SolicitarImpressao = new SolicitarImpressao(saida.SolicitarImpressao.Valor);
            this.ImprimirNotaPromissoria40Colunas = new ImprimirNotaPromissoria40Colunas(saida.ImprimirNotaPromissoria40Colunas.Valor);
            this.ImprimirItemResumidoEm40Colunas = new ImprimirItemResumidoEm40Colunas(saida.ImprimirItemResumidoEm40Colunas.Valor);
            this.SequenciaDeliveryRestaurante = new SequenciaDeliveryRestaurante(saida.SequenciaDeliveryRestaurante.Valor);
            this.MensagemRodapeTicketTroca = new MensagemRodapeTicketTroca(saida.MensagemRodapeTicketTroca.Valor);
            this.ExibirImagemProduto = new ExibirImagemProduto(saida.ExibirImagemProduto.Valor);
            this.DescontarValorIcmsDesonerado = new DescontarValorIcmsDesonerado(saida.DescontarValorIcmsDesonerado.Valor);
            this.AlertarUsuarioTrocoAcimaEstipulado = new AlertarUsuarioTrocoAcimaEstipulado(saida.AlertarUsuarioTrocoAcimaEstipulado.Valor);
            // This limit is copied together with AlertarUsuarioTrocoAcimaEstipulado on the line
            // above, so the flag and its threshold stay in step.
            this.TrocoEstipuladoAlertar = new TrocoEstipuladoAlertar(saida.TrocoEstipuladoAlertar.Valor);
            this.UtilizarPainelPedidos = new UtilizarPainelPedidos(saida.UtilizarPainelPedidos.Valor);
            this.MensagemRodapeConferenciaMesaConta = new MensagemRodapeConferenciaMesaConta(saida.MensagemRodapeConferenciaMesaConta.Valor);
            this.AbrirPreVendaAutomaticamenteAoInformarCodigoBarras = new AbrirPreVendaAutomaticamenteAoInformarCodigoBarras(saida.AbrirPreVendaAutomaticamenteAoInformarCodigoBarras.Valor);
            this.AbrirNotaManualAutomaticamenteAoLancarItem = new AbrirNotaManualAutomaticamenteAoLancarItem(saida.AbrirNotaManualAutomaticamenteAoLancarItem.Valor);
            this.ExigirConferenciaPagamentoNotaManual = new ExigirConferenciaPagamentoNotaManual(saida.ExigirConferenciaPagamentoNotaManual.Valor);
            // The property name ends in Nfse, but its type is SequenciaRpsNFSe. The casing differs
            // between the two.
            this.SequenciaRpsNfse = new SequenciaRpsNFSe(saida.SequenciaRpsNfse.Valor);
            // This uses the same type as NaturezaOperacaoPadrao but reads the mobile property of
            // the source. It must not be pointed at the non-mobile default.
            this.NaturezaOperacaoPadraoMobile = new NaturezaOperacaoPadrao(saida.NaturezaOperacaoPadraoMobile.IdNaturezaOperacaoPadrao);
            this.CfopPadraoNfeMobileDentroEstado = new CfopPadraoNfeMobileDentroEstado(saida.CfopPadraoNfeMobileDentroEstado.Cfop);
            this.CfopPadraoNfeMobileForaEstado = new CfopPadraoNfeMobileForaEstado(saida.CfopPadraoNfeMobileForaEstado.Cfop);
            this.MunicipioCarregamentoPadraoMdfe = new MunicipioCarregamentoPadraoMdfe(saida.MunicipioCarregamentoPadraoMdfe.Valor);
            this.CalcularPesoPrecoAutomaticoMdfe = new CalcularPesoPrecoAutomaticoMdfe(saida.CalcularPesoPrecoAutomaticoMdfe.Valor);
            this.ValidarEstoqueAoFaturar = new ValidarEstoqueAoFaturar(saida.ValidarEstoqueAoFaturar.Valor);
            this.QuantidadeLinhasAvancarEntreViasDoTef = new QuantidadeLinhasAvancarEntreViasDoTef(saida.QuantidadeLinhasAvancarEntreViasDoTef.Valor);
            this.TermoAutorizacaoFretamentoPadraoCte = new TermoAutorizacaoFretamentoPadraoCte(saida.TermoAutorizacaoFretamentoPadraoCte.Valor);
            this.NumeroRegistroEstadualPadraoCte = new NumeroRegistroEstadualPadraoCte(saida.NumeroRegistroEstadualPadraoCte.Valor);
            this.PreencherTelefoneEEmailDestinatarioNfe = new PreencherTelefoneEEmailDestinatarioNfe(saida.PreencherTelefoneEEmailDestinatarioNfe.Valor);
            this.PermitirUsarClienteConsumidorNfe = new PermitirUsarClienteConsumidorNfe(saida.PermitirUsarClienteConsumidorNfe.Valor);
            this.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe = new SolicitarUtilizarCashbackAcimaValorEstipuladoNfe(saida.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe.Valor);
            // This threshold pairs with the cashback prompt flag on the line above.
            this.ValorEstipuladoSolicitarCashbackNfe = new ValorEstipuladoSolicitarCashbackNfe(saida.ValorEstipuladoSolicitarCashbackNfe.Valor);
            this.ModeloEmailComprovanteEntrega = new ModeloEmailComprovanteEntrega(saida.ModeloEmailComprovanteEntrega.Valor);
            // The transport-document account is copied by its own id property, separate from
            // ContaPadrao.
            this.ContaPadraoConhecimentoTransporte = new ContaPadraoConhecimentoTransporte(saida.ContaPadraoConhecimentoTransporte.IdContaPadraoConhecimentoTransporte);
            // The property is named EspeciePagamentoPadraoCte, while its type and id member are
            // spelled out as ConhecimentoTransporte.
            this.EspeciePagamentoPadraoCte = new EspeciePagamentoPadraoConhecimentoTransporte(saida.EspeciePagamentoPadraoCte.IdEspeciePagamentoPadraoConhecimentoTransporte);
            this.ImprimirItensVendidosFechamentoTurno = new ImprimirItensVendidosFechamentoTurno(saida.ImprimirItensVendidosFechamentoTurno.Valor);
            // Unlike every other setting, this one is assigned directly rather than rebuilt from a
            // value. Whatever the source holds, including null, is what this set ends up holding.
            this.Ifood = saida.Ifood;
            this.ImprimirEtiquetaVolumeEmPapelContinuo = new ImprimirEtiquetaVolumeEmPapelContinuo(saida.ImprimirEtiquetaVolumeEmPapelContinuo.Valor);
            this.UsarImpresso40ColunasControleEntrega = new UsarImpresso40ColunasControleEntrega(saida.UsarImpresso40ColunasControleEntrega.Valor);
            this.ImprimirViaEstabelecimentoCarneVendaPrazo = new ImprimirViaEstabelecimentoCarneVendaPrazo(saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor);
            this.ImprimirEtiquetaObjetoEmPapelContinuo = new ImprimirEtiquetaObjetoEmPapelContinuo(saida.ImprimirEtiquetaObjetoEmPapelContinuo.Valor);
            this.CriarAgendamentoParaPrevisaoEntregaDavOs = new CriarAgendamentoParaPrevisaoEntregaDavOs(saida.CriarAgendamentoParaPrevisaoEntregaDavOs.Valor);
            this.NumeroViasDelivery = new NumeroViasDelivery(saida.NumeroViasDelivery.Valor);
            this.SolicitarImpressaoTicketTroca = new SolicitarImpressaoTicketTroca(saida.SolicitarImpressaoTicketTroca.Valor);
            this.ImprimirValorCreditoTicketTroca = new ImprimirValorCreditoTicketTroca(saida.ImprimirValorCreditoTicketTroca.Valor);
            this.EnviarBoletoNFSeNoMesmoEmail = new EnviarBoletoNFSeNoMesmoEmail(saida.EnviarBoletoNFSeNoMesmoEmail.Valor);
            this.EnviarBoletoNFeNFCeNoMesmoEmail = new EnviarBoletoNFeNFCeNoMesmoEmail(saida.EnviarBoletoNFeNFCeNoMesmoEmail.Valor);
            this.ValidadePadraoOrcamento = new ValidadePadraoOrcamento(saida.ValidadePadraoOrcamento.Valor);
            this.DiasPrazoPadraoDavDavOs = new DiasPrazoPadraoDavDavOs(saida.DiasPrazoPadraoDavDavOs.Valor);
            this.DeveQuebrarLinhaDiscriminacaoServico = new DeveQuebrarLinhaDiscriminacaoServico(saida.DeveQuebrarLinhaDiscriminacaoServico.Valor);
            // This flag pairs with the amount copied on the next line.
            this.PontoDeSangria = new PontoDeSangria(saida.PontoDeSangria.Valor);
            // This is the amount used together with PontoDeSangria.
            this.ValorEstipuladoPontoDeSangria = new ValorEstipuladoPontoDeSangria(saida.ValorEstipuladoPontoDeSangria.Valor);
            this.MensagemRodapePreVenda = new MensagemRodapePreVenda(saida.MensagemRodapePreVenda.Valor);
            this.ImprimirDadosPagamentoNaDiscriminacaoServico = new ImprimirDadosPagamentoNaDiscriminacaoServico(saida.ImprimirDadosPagamentoNaDiscriminacaoServico.Valor);
            this.AgruparServicosAoFaturarDavOs = new AgruparServicosAoFaturarDavOs(saida.AgruparServicosAoFaturarDavOs.Valor);
            this.UtilizarPainelPedidosPontoDeVenda = new UtilizarPainelPedidosPontoDeVenda(saida.UtilizarPainelPedidosPontoDeVenda.Valor);
            this.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao = new UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao(saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor);
            this.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao = new UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao(saida.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao.Valor);
            this.EmailSngpcAnvisa = new EmailSngpcAnvisa(saida.EmailSngpcAnvisa.Valor);
            // The stored value is carried over as given, with no change.
            this.SenhaSngpcAnvisa = new SenhaSngpcAnvisa(saida.SenhaSngpcAnvisa.Valor);
            this.SequenciaTotemAutoatendimento = new SequenciaTotemAutoatendimento(saida.SequenciaTotemAutoatendimento.Valor);
            this.NumeroMinimoSenha = new NumeroMinimoSenha(saida.NumeroMinimoSenha.Valor);
            this.NumeroViasComprovanteCarteiraDigital = new NumeroViasComprovanteCarteiraDigital(saida.NumeroViasComprovanteCarteiraDigital.Valor);
            // This flag pairs with the record count copied on the next line.
            this.CarregarQuantidadeRegistrosBuscaMovimentacao = new CarregarQuantidadeRegistrosBuscaMovimentacao(saida.CarregarQuantidadeRegistrosBuscaMovimentacao.Valor);
            // This is the number of records used when CarregarQuantidadeRegistrosBuscaMovimentacao
            // is on.
            this.QuantidadeRegistrosCarregarBuscaMovimentacoes = new QuantidadeRegistrosCarregarBuscaMovimentacoes(saida.QuantidadeRegistrosCarregarBuscaMovimentacoes.Valor);
            this.ObjetoPadrao = new ObjetoPadrao(saida.ObjetoPadrao.Valor);
            this.ImprimirDanfeNfceEmFolhaA4 = new ImprimirDanfeNfceEmFolhaA4(saida.ImprimirDanfeNfceEmFolhaA4.Valor);
            this.NumeroViasComprovantePbm = new NumeroViasComprovantePbm(saida.NumeroViasComprovantePbm.Valor);
            this.ObservacaoContratoLocacaoPadrao = new ObservacaoContratoLocacaoPadrao(saida.ObservacaoContratoLocacaoPadrao.Valor);
            this.MostrarOpcaoImportarTodasPendentes = new MostrarOpcaoImportarTodasPendentes(saida.MostrarOpcaoImportarTodasPendentes.Valor);
            this.PermitirPreVendaComClienteConsumidor = new PermitirPreVendaComClienteConsumidor(saida.PermitirPreVendaComClienteConsumidor.Valor);
            this.ImprimirSaldoDevedorAposVenda = new ImprimirSaldoDevedorAposVenda(saida.ImprimirSaldoDevedorAposVenda.Valor);
            this.ImprimirCashbackDisponivelAposVenda = new ImprimirCashbackDisponivelAposVenda(saida.ImprimirCashbackDisponivelAposVenda.Valor);
            this.ImprimirCodigoItemImpressoAmbienteDeProducao = new ImprimirCodigoItemImpressoAmbienteDeProducao(saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor);
            this.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao = new ImprimirDescricaoAmbienteImpressoAmbienteDeProducao(saida.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao.Valor);
            this.MensagemViaEstabelecimento = new MensagemViaEstabelecimento(saida.MensagemViaEstabelecimento.Valor);
            // This flag pairs with the percentage copied on the next line.
            this.LimitarUtilizacaoValorCashback = new LimitarUtilizacaoValorCashback(saida.LimitarUtilizacaoValorCashback.Valor);
            // This is the percentage cap that applies together with
            // LimitarUtilizacaoValorCashback.
            this.PercentualLimiteValorUtilizacaoCashBack = new PercentualLimiteValorUtilizacaoCashBack(saida.PercentualLimiteValorUtilizacaoCashBack.Valor);
            this.ImprimirImagemProdutoOrcamento = new ImprimirImagemProdutoOrcamento(saida.ImprimirImagemProdutoOrcamento.Valor);
            this.SolicitarImpressaoImagensItensMovimentacao = new SolicitarImpressaoImagensItensMovimentacao(saida.SolicitarImpressaoImagensItensMovimentacao.Valor);
        }

        #endregion Methods
    }
}
