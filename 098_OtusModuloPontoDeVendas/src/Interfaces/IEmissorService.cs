#region

using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.UnitOfWorks.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Reports.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.ViewModels;

#endregion

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IEmissorService
    {
        /// <summary>
        ///     Propriedade que indica se o Emissor está pronto para utilização.
        /// </summary>
        bool Pronto { get; }

        /// <summary>
        ///     Propriedade que indica se o Emissor não foi configurado corretamente.
        /// </summary>
        bool SemConfiguracao { get; }

        /// <summary>
        ///     Propriedade que indica se o Emissor está carregado.
        /// </summary>
        bool Carregado { get; }

        /// <summary>
        ///     Método responsável por inicializar o Emissor.
        /// </summary>
        void InicializarEmissor();

        /// <summary>
        ///     Método responsável por abrir o documento fiscal.
        /// </summary>
        void Abrir();

        /// <summary>
        ///     Método responsável por efetuar a venda no Emissor.
        /// </summary>
        /// <param name="item">Item da venda.</param>
        void Vender(ItemDocumentoFiscal item);

        /// <summary>
        ///     Método responsável por alterar o preço unitário no Emissor.
        /// </summary>
        /// <param name="itemDocumentoFiscal">Item d documento fiscal.</param>
        /// <param name="valor">Valor.</param>
        void AlterarPrecoUnitario(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor);

        /// <summary>
        ///     Método responsável por aplicar um desconto no Emissor.
        /// </summary>
        /// <param name="itemDocumentoFiscal">Item d documento fiscal.</param>
        /// <param name="valor">Valor.</param>
        void AplicarDesconto(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor);

        /// <summary>
        ///     Método responsável por aplicar um acréscimo no Emissor.
        /// </summary>
        /// <param name="itemDocumentoFiscal">Item d documento fiscal.</param>
        /// <param name="valor">Valor.</param>
        void AplicarAcrescimo(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor);

        /// <summary>
        ///     Método responsável por totalizar a venda no Emissor.
        /// </summary>
        void Totalizar(AcrescimoDesconto acrescimoDesconto);

        /// <summary>
        ///     Método responsável por registrar o pagamento no Emissor.
        /// </summary>
        /// <param name="item">Item do pagamento.</param>
        void EfetuarPagamento(ItemPagamentoViewModel item);

        /// <summary>
        ///     Método responsável por finalziar o Emissor.
        /// </summary>
        void Finalizar(IEnumerable<IMensagemPromocional> mensagemPromocional);

        /// <summary>
        ///     Método responsável por cancelar o Emissor.
        /// </summary>
        void Cancelar(IEstadoDocumentoFiscal estadoDocumentoFiscal, Autorizacao autorizacao);

        /// <summary>
        ///     Método responsável por cancelar o Emissor se o documento estiver aberto.
        /// </summary>
        void CancelarSeDocumentoAberto();

        /// <summary>
        ///     Método responsável por cancelar um item da venda no Emissor.
        /// </summary>
        void CancelarItem(int numeroItem);

        /// <summary>
        ///     Método responsável por cancelar a finalização
        /// </summary>
        void CancelarFinalizacao();

        /// <summary>
        ///     Método responsável por emitir um suprimento.
        /// </summary>
        void EmitirSuprimento(decimal valor, string observacao, string titulo);

        /// <summary>
        ///     Método responsável por emitir uma sangria.
        /// </summary>
        void EmitirSangria(decimal valor, string observacao);

        /// <summary>
        ///     Método responsável por identificar o consumidor.
        /// </summary>
        /// <param name="consumidor">Consumidor.</param>
        void IdentificarConsumidor(ConsumidorLocal consumidor);

        /// <summary>
        ///     Método responsável por retornar a identificação da nota.
        /// </summary>
        /// <returns>Identificação da nota.</returns>
        long RetornarNumeroDocumento();

        /// <summary>
        ///     Método responsável por abrir a gaveta
        /// </summary>
        void AbrirGaveta();

        /// <summary>
        ///     Método responsável por emitir um comprovante não fiscal quando for recebimento.
        /// </summary>
        /// <param name="consumidor">Consumidor do recebimento.</param>
        /// <param name="especie">Espécie utilizada para recebimento.</param>
        /// <param name="valorRecebido">Valor recebido.</param>
        /// <param name="valorQuitado">Valor quitado.</param>
        void EmitirComprovanteNaoFiscalRecebimento(ConsumidorLocal consumidor, string especie, decimal valorRecebido, decimal valorQuitado);

        /// <summary>
        ///     Método responsável por emitir um relatorio gerencial de recebimento.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void ImprimirRelatorioGerencialRecebimento(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por emitir um relatorio gerencial de Dav e orçamento.
        /// </summary>
        /// <param name="impresso">Relatório de impressão.</param>
        void ImprimirRelatorioGerencialDavEOrcamentoEDavOs(IRelatorio impresso);

        /// <summary>
        ///     Método responsável por emitir um relatorio gerencial de Dav.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void ImprimirRelatorioGerencialDavOrcamento(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por emitir um relatorio gerencial de Dav.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void ImprimirRelatorioGerencialDav(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por emitir um relatorio gerencial de Dav Os.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void ImprimirRelatorioGerencialDavOs(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por adicionar um relatorio gerencial de ContraVale.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void AdicionarRelatorioGerencialContraVale(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por adicionar um relatorio gerencial de ContraVale Presente.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void AdicionarRelatorioGerencialContraValePresente(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por adicionar um relatorio gerencial de item vendidos com controle adicional.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void AdicionarRelatorioGerencialSeriaisVendidos(IEnumerable<IDadoEmissor> linhas);

        /// <summary>
        ///     Método responsável por adicionar um relatorio gerencial de parcelamento.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void AdicionarRelatorioGerencialParcelamento(IEnumerable<IDadoEmissor> linhas);

        /// <summary>
        ///     Método responsável por adicionar um relatorio gerencial de carne.
        /// </summary>
        /// <param name="dadosRelatorioCarne">Dados do carnê a ser impresso.</param>
        void AdicionarDadosRelatorioCarne(DadosRelatorioCarne40Colunas dadosRelatorioCarne);

        /// <summary>
        ///     Método responsável por adicionar um relatório gerencial da farmácia popular.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void AdicionarRelatorioGerencialFarmaciaPopular(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por adicionar um relatório gerencial da farmácia pbm.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void AdicionarRelatorioGerencialFarmaciaPbm(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por adicionar um relatório gerencial do terminal pos.
        /// </summary>
        /// <param name="linhas">Linhas de impressão.</param>
        void AdicionarRelatorioGerencialTerminalPos(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por imprimir os relatórios gerenciais da finalização.
        /// </summary>
        void ImprimirRelatoriosGerenciaisFinalizacao();

        /// <summary>
        ///     Método responsável por limpar os relatórios gerenciais.
        /// </summary>
        void LimparRelatoriosGerenciais();

        /// <summary>
        ///     Método responsável por imprimir relatório de aferição.
        /// </summary>
        /// <param name="linhas">Linhas a serem impressas.</param>
        void ImprimirRelatorioAfericoes(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por imprimir relatório de perda de comunicação.
        /// </summary>
        /// <param name="linhas">Linhas a serem impressas.</param>
        void ImprimirRelatorioPerdaComunicacao(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por imprimir relatório de retorno de comunicação.
        /// </summary>
        /// <param name="linhas">Linhas a serem impressas.</param>
        void ImprimirRelatorioRetornoComunicacao(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por imprimir a mesa ou conta informada
        /// </summary>
        /// <param name="numeroMesaConta">Número da mesa ou conta.</param>
        /// <param name="mostrarPreview">flag que indica se deseja mostrar o preview.</param>
        void ImprimirConferenciaMesaConta(long numeroMesaConta, bool mostrarPreview);

        /// <summary>
        ///     Método responsável por totalizar os itens de várias mesa e conta
        /// </summary>
        /// <param name="numerosMesaConta">Números das mesas e contas.</param>
        /// <param name="mostrarPreview">flag que indica se deseja mostrar o preview.</param>
        void ImprimirTotalizacaoConferenciaMesaConta(IEnumerable<long> numerosMesaConta, bool mostrarPreview);

        /// <summary>
        ///     Método responsável por imprimir o relatório gerencial de parcelamento
        /// </summary>
        void ImprimirRelatorioGerencialParcelamento();

        /// <summary>
        ///     Método responsável por imprimir o relatório gerencial de contravale
        /// </summary>
        void ImprimirRelatorioGerencialContraVale();

        /// <summary>
        ///     Método responsável por imprimir o relatório gerencial de presente
        /// </summary>
        void ImprimirRelatorioGerencialContraValePresente();

        /// <summary>
        ///     Método responsável por imprimir o relatório gerencial de controle adicional
        /// </summary>
        void ImprimirRelatorioGerencialSeriaisVendidos();


        /// <summary>
        ///     Método responsável por adicionar o relatório gerencial informação da transação.
        /// </summary>
        /// <param name="linhas">Linhas do relatório.</param>
        void AdicionarRelatorioGerencialInformacoesTransacao(IEnumerable<IDadoEmissor> linhas);

        /// <summary>
        ///     Método responsável por imprimir o relatório gerencial informação da transação.
        /// </summary>
        void ImprimirRelatorioGerencialInformacoesTransacao();

        /// <summary>
        ///     Evento quando o documento fiscal foi aberto.
        /// </summary>
        IObservable<EventArgs> WhenDocumentoFiscalAbertoEvent { get; }

        /// <summary>
        ///     Evento quando o SAT está pronto para usar.
        /// </summary>
        IObservable<EventArgs> WhenEmissorProntoEvent { get; }

        /// <summary>
        ///     Evento quando ocorreu um erro no SAT.
        /// </summary>
        IObservable<string> WhenEmissorErroEvent { get; }

        /// <summary>
        ///     Evento quando ocorreu um aviso no SAT.
        /// </summary>
        IObservable<string> WhenEmissorAvisoEvent { get; }

        /// <summary>
        ///     Evento quando o SAT terminou o Documento Fiscal.
        /// </summary>
        IObservable<long> WhenEmissorTerminouDocumentoFiscalEvent { get; }

        /// <summary>
        ///     Evento quando o Emissor foi carregado.
        /// </summary>
        IObservable<EventArgs> WhenEmissorCarregadoEvent { get; }

        /// <summary>
        ///     Evento quando alterou o estado do mfe.
        /// </summary>
        IObservable<bool> WhenAlterouEstadoJornadaFiscalAbertaEvent { get; }

        /// <summary>
        ///     Evento quando ocorrer erro ao transmitir o documento fiscal.
        /// </summary>
        IObservable<string> WhenErroAoTransmitirDocumentoFiscalEvent { get; }

        /// <summary>
        ///     Evento quando ocorrer falha ao transmitir o documento fiscal.
        /// </summary>
        IObservable<FalhaAoTransmitirDocumentoFiscalEventArgs> WhenFalhaAoTransmitirDocumentoFiscalEvent { get; }

        /// <summary>
        ///     Método responsável por retornar a data de funcionamento do Emissor.
        /// </summary>
        /// <returns>Data de funcionamento.</returns>
        DateTime RetornarDataMovimento();

        /// <summary>
        ///     Método responsável por retornar o número de fabricação do Emissor.
        /// </summary>
        /// <returns>Número de fabricação.</returns>
        string RetornarNumeroFabricacao();

        /// <summary>
        ///     Método responsável por retornar o MF Adicional do Emissor.
        /// </summary>
        /// <returns>MF Adicional.</returns>
        string RetornarMfAdicional();

        /// <summary>
        ///     Método responsável por retornar o modelo do Emissor.
        /// </summary>
        /// <returns>Modelo.</returns>
        string RetornarModelo();

        /// <summary>
        ///     Método responsável por retornar a marca do Emissor.
        /// </summary>
        /// <returns>Marca.</returns>
        string RetornarMarcaEcf();

        /// <summary>
        ///     Método responsável por retornar o número do operador do Emissor.
        /// </summary>
        /// <returns>Número do operador.</returns>
        int RetornarNumeroUsuario();

        /// <summary>
        ///     Método responsável por retornar o número sequencial do Emissor.
        /// </summary>
        /// <returns>Número sequencial.</returns>
        int RetornarNumeroSequencialEcf();

        /// <summary>
        ///     Método responsável por retornar o número da ordem de operação.
        /// </summary>
        /// <returns>Número da Ordem da Operação.</returns>
        int RetornarContadorOrdemOperacao();

        /// <summary>
        ///     Método responsável por retornar o contador de cupom fiscal.
        /// </summary>
        /// <returns>Contador de cupom fiscal.</returns>
        int RetornarContadorCupomFiscal();

        /// <summary>
        ///     Método responsável por retornar o contador geral de não fiscal.
        /// </summary>
        /// <returns>Contador geral de não fiscal.</returns>
        int RetornarContadorGeralNaoFiscal();

        /// <summary>
        ///     Método responsável por retornar a data e hora de emissão do Emissor.
        /// </summary>
        /// <returns>Data e hora de emissão.</returns>
        DateTime RetornarDataEmissao();

        /// <summary>
        ///     Método responsável por retornar a série do Emissor.
        /// </summary>
        /// <returns> Série</returns>
        string RetornarSerie();

        /// <summary>
        /// Método responsável por obter o Tipo do Emissor
        /// </summary>
        MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao Tipo { get; }

        /// <summary>
        ///     Método responsável por verificar o estado do Emissor.
        /// </summary>
        void VerificarEstado();

        /// <summary>
        ///     Método responsável por finalizar o documento fiscal.
        /// </summary>
        void FinalizarDocumentoFiscal();

        /// <summary>
        ///     Método responsável por retornar a chave de acesso da NFC-e emitida.
        /// </summary>
        /// <returns>Chave de acesso da NFC-e.</returns>
        string RetornarChaveAcesso();

        /// <summary>
        ///     Método responsável por retornar o texto do xml autorizado da NFC-e emitida.
        /// </summary>
        /// <returns>Texto do xml autorizado da NFC-e.</returns>
        string RetornarXmlAutorizadoTexto();

        /// <summary>
        ///     Método responsável por retornar o observer da operação de cancelamento.
        /// </summary>
        IObservable<string> WhenDocumentoFiscalCanceladoEvent { get; }

        /// <summary>
        ///     Método responsável por imprimir relatório de estoque físico de combustível.
        /// </summary>
        /// <param name="linhas">Linhas.</param>
        void ImprimirRelatorioGerencialEstoqueFisicoCombustivel(IEnumerable<string> linhas);

        /// <summary>
        ///    Método responsável por atualizar o status da autorização dos abastecimentos selecionados pelo usuário
        /// </summary>
        /// <param name="abastecimentosVendidos">Lista de abastecimentos informados pelo usuário</param>
        void AtualizarStatusAbastecimentoVendidos(IEnumerable<MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento> abastecimentosVendidos);

        /// <summary>
        ///    Método responsável por atualizar os abastecimentos impressos para true
        /// </summary>
        /// <param name="abastecimento">Abastecimento informado pelo usuário</param>
        void AtualizarImpressoComprovanteAbastecimento(MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento abastecimento);

        /// <summary>
        ///    Método responsável por excluir os abastecimentos impressos no comprovante 
        /// </summary>
        /// <param name="abastecimentosVendidos">Lista de abastecimentos informados pelo usuário</param>
        void ExcluirAbastecimentos(IEnumerable<MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento> abastecimentosVendidos);

        /// <summary>
        ///    Método responsável por imprimir o relatório de descontinuidade das encerrantes
        /// </summary>
        /// <param name="linhas">Linhas informadas pelo usuário</param>
        void ImprimirRelatorioDescontinuidadeEncerrante(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por imprimir relatório de perda de combustível.
        /// </summary>
        /// <param name="linhas">Linhas informadas pelo usuário</param>
        void ImprimirRelatorioPerdaCombustivel(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por imprimir o relatório gerencial de descrição do fechamento do turno
        /// </summary>
        /// <param name="linhas">Linhas informadas pelo usuário</param>
        void ImprimirRelatorioGerencialFechamentoTurno(IEnumerable<string> linhas);

        /// <summary>
        /// Método responsável por imprimir o relatório gerencial da Mesa/Conta como crédito de um cliente
        /// </summary>
        /// <param name="linhas">Linhas informadas pelo usuário</param>
        void ImprimirRelatorioGerencialMesaContaCredito(IEnumerable<string> linhas);

        /// <summary>
        ///     Método responsável por emitir o cupom fiscal dos abastecimentos pendentes.
        /// </summary>
        /// <param name="abastecimentosPendentes">Lista de abastecimentos</param>
        void EmitirDocumentoFiscalAbastecimentos(params MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento[] abastecimentosPendentes);

        /// <summary>
        /// Emits a document for a financial amount alone rather than for sale items. The three
        /// flags say how the amount was settled: digital wallet, digital wallet through TEF, or POS
        /// terminal. Each matching transaction object carries the details for its flag, and the
        /// ones for unset flags are not needed.
        /// </summary>
        void EmitirDocumentoFiscalItemFinanceiro(decimal valor,
                                                 bool finalizadoEmCarteiraDigital,
                                                 bool finalizadoEmCarteiraDigitalTef,
                                                 bool finalizadoEmTerminalPos,
                                                 MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.InformacaoTransacaoCarteiraDigital informacaoTransacaoCarteiraDigital,
                                                 MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.InformacaoTransacaoTef informacaoTransacaoTef,
                                                 MelriRa.Application.Main.Dto.Movimentacoes.PagamentoTransacaoDto pagamentoTransacao);

        /// <summary>
        /// Emits a whole document in one call from a list of items. The consumer and the surcharge
        /// or discount are optional and default to null; the promotional messages are a params
        /// array, so leaving them out passes an empty array.
        /// </summary>
        void EmitirDocumentoFiscal(IEnumerable<ItemDocumentoFiscal> itens, ConsumidorLocal consumidor = null, AcrescimoDesconto acrescimoDesconto = null, params IMensagemPromocional[] mensagensPromocionais);

        /// <summary>
        /// Reports whether a Z reduction is still pending on the emitter.
        /// </summary>
        bool VerificarReducaoZPendente();

        /// <summary>
        /// Reports whether a Z reduction has already been issued for the current day.
        /// </summary>
        bool VerificarReducaoZEmitidaHoje();

        /// <summary>
        /// Reports whether the emitter's fiscal day is closed.
        /// </summary>
        bool VerificarJornadaFiscalFechada();

        /// <summary>
        /// Switches the emitter's emission type, with no arguments, so the target type is chosen by
        /// the implementation.
        /// </summary>
        void AlterarTipoEmissao();

        /// <summary>
        /// Emits fiscal receipts for the given pre-sale movements.
        /// </summary>
        void EmitirCupomDasPrevendas(IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto> movimentacoes);

        /// <summary>
        /// Checks whether a fiscal document is closed. The pre-document is optional and defaults to
        /// null.
        /// </summary>
        bool VerificarDocumentoFiscalFechado(PreDocumentoFiscal preDocumentoFiscal = null);

        /// <summary>
        /// Tells whether the emitter allows a discount on ISS.
        /// </summary>
        bool RetornarPermiteDescontoIss();

        /// <summary>
        /// Returns the emitter's session number as text.
        /// </summary>
        string RetornarNumeroSessao();

        /// <summary>
        /// Método responsável por imprimir a totalização e quantidade de movimentações por forma de pagamento(espécie)
        /// </summary>
        void ImprimirTotalizacaoPorEspecie(IEnumerable<string> linhas);

        /// <summary>
        /// Método responsável por imprimir o relatorio gerencial de encerrantes
        /// </summary>
        void ImprimirRelatorioGerencialEncerrantes();

        /// <summary>
        /// Método responsável por imprimir o relatorio encerrantes por periodo
        /// </summary>
        void ImprimirRelatorioEncerrantesPorPeriodo(DateTime dataHoraInicial, DateTime dataHoraFinal);

        /// <summary>
        /// Stores the given CF-e DTO as the last one emitted.
        /// </summary>
        void SetarUltimoCfeDto(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.CFeDto cFeDto);

        /// <summary>
        /// Emits documents for the given fuelings when a shift closes. The two actions let the
        /// caller say what happens next: voltarAction returns to the previous step, and
        /// verificarPendenciasAction checks what is still pending.
        /// </summary>
        void EmitirDocumentoFiscalAbastecimentosFechamentoTurno(Action voltarAction, Action verificarPendenciasAction, MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento[] toArray);

        /// <summary>
        /// Método responsável por apresentar um aviso na tela. 
        /// </summary>
        /// <param name="aviso">Aviso que será exibido</param>
        void MostrarAviso(string aviso);

        /// <summary>
        /// Após efetivar um Pre Documento Fiscal, emite o documento e retorna a movimentação
        /// </summary>
        /// <param name="movimentacao">Movimentação Efetivada</param>
        void EfetivouPreDocumentoFiscal(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao movimentacao);

        /// <summary>
        /// Método responsável por imprimir relatório gerencial de Abastecimentos Pendentes.
        /// </summary>
        void ImprimirRelatorioGerencialAbastecimentosPendentes(IEnumerable<string> linhas);

        /// <summary>
        /// Limpa os informações do último registro emitido.
        /// </summary>
        void LimparUltimoDocumentoEmitido();
    }
}
