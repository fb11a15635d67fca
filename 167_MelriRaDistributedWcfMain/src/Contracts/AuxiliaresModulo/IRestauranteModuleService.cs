namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Application.Main.Dto.Auxiliares.Restaurantes;
    using Application.Main.Dto.Exceptions;
    using Core.Attributes;

    [ServiceContract]
    [Protected]
    public interface IRestauranteModuleService
    {
        /// <summary>
        /// Salvar uma nova mesa conta para um restaurante
        /// </summary>
        /// <param name="itens">Itens para serem salvos</param>
        /// <param name="restauranteImprimirAmbienteProducaoPainelPedido">indica se imprime ambiente produção painel pedido</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Salvar(IEnumerable<ItemMesaContaDto> itens, bool restauranteImprimirAmbienteProducaoPainelPedido);

        /// <summary>
        /// Salvar uma reserva de mesa
        /// </summary>
        /// <param name="reserva">Reserva para ser salva</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SalvarReserva(ReservaMesaDto reserva);

        /// <summary>
        /// Obter dados de uma mesa conta
        /// </summary>
        /// <param name="numero">Número da mesa conta</param>
        /// <returns>Mesa conta</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MesaContaDto> Obter(long numero);

        /// <summary>
        /// Obter itens de uma mesa
        /// </summary>
        /// <param name="numero">Número da mesa conta</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaConta(long numero);

        /// <summary>
        /// Transferir itens de uma conta para outra
        /// </summary>
        /// <param name="itens">Itens para transferir</param>
        /// <param name="mesaContaDestino">Numero da mesa conta destino</param>
        /// <param name="transferindoTodosItens">Verifica se está sendo transferido todos os itens de uma mesa para outra</param>
        /// <param name="numeroMesa">Número da mesa</param>
        /// <returns>Itens para imprimir na transferencia</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaDto>> TransferirItensMesaConta(IEnumerable<ItemMesaContaDto> itens, long mesaContaDestino, bool transferindoTodosItens, int numeroMesa);

        /// <summary>
        /// Obter itens da mesa conta para relatorio de conferencia
        /// </summary>
        /// <param name="mesaConta">Codigo da mesa conta</param>
        /// <param name="cer">Codigo do Emissor de Cupom</param>
        /// <param name="coo">Codigo do Comprovante</param>
        /// <param name="numeroSequencialEcf">Número Sequencial do Emissor de Cupom Fiscal</param>
        /// <param name="numeroFabricacao">Código de fabricação do Emissor de Cupom Fiscal</param>
        /// <returns>Comandas para impressão</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> ObterRelatorioConferenciaMesaConta(long mesaConta, int cer, int coo, int numeroSequencialEcf, string numeroFabricacao);

        /// <summary>
        /// Obter itens transferidos
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaDto>> ObterItensTransferidos();

        /// <summary>
        /// Obter mesas abertas
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MesaContaAbertaDto>> ObterMesasContasAbertas();

        /// <summary>
        /// Obter resumo das mesas abertas
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaRelatorioResumoDto>> ObterResumoMesasContasAbertas();

        /// <summary>
        /// Obter itens para documento fiscal
        /// </summary>
        /// <param name="ccf">contador de cupom fiscal</param>
        /// <param name="numeroFabricacaoEcf">numero de fabricacao do emissor</param>
        /// <param name="numeroMesasContas">numeros das mesas para obter os itens</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaDto>> ObterItensParaDocumentoFiscal(long ccf, string numeroFabricacaoEcf, params long[] numeroMesasContas);

        /// <summary>
        /// Obter a próxima senha
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        int ObterProximaSenha();

        /// <summary>
        /// Obter itens para exibir no mapa de mesas
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMapaMesaDto>> ObterItensMapaMesas();

        /// <summary>
        /// Excluir uma reserva
        /// </summary>
        /// <param name="reservaMesaDto">Reserva de mesa que será removida</param>
        /// <returns>Sucesso</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task ExcluirReserva(ReservaMesaDto reservaMesaDto);

        /// <summary>
        /// Obter itens para a mesa conta que será usada para imprimir a conferencia no emissor não fiscal
        /// </summary>
        /// <param name="numeroMesaConta">Número da mesa conta que será usada para imprimir a conferencia no emissor não fiscal</param>
        /// <returns>itens para imprimir a conferencia no emissor não fiscal</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaDto>> ObterItensParaImprimirConferenciaMesaContaEmissorNaoFiscal(long numeroMesaConta);

        /// <summary>
        /// Obter itens do pedido fechado por data para mesa conta
        /// </summary>
        /// <param name="dataInicial">Data Inicial</param>
        /// <param name="dataFinal">Data Final</param>
        /// <param name="numeroMesaContaParaObterItens">Número da mesa conta que será utilizada para obter os itens</param>
        /// <param name="numeroNovaComanda">Novo número da mesa conta</param>
        /// <param name="numeroNovaMesa">Novo número da mesa</param>
        /// <param name="garcomReferencia">Referencia do garçom</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaDto>> ObterPedidoFechadoPorDataMesaConta(DateTime dataInicial, DateTime dataFinal, long numeroMesaContaParaObterItens, long numeroNovaComanda, int numeroNovaMesa, string garcomReferencia);

        /// <summary>
        /// Obter mesas por período
        /// </summary>
        /// <param name="dataInicial">Data Inicial</param>
        /// <param name="dataFinal">Data Final</param>
        /// <param name="garcomReferencia">Referencia do garçon</param>
        /// <param name="numeroMesaConta">Número da mesa para localizar, se for nulo buscará todas as mesas</param>
        /// <param name="cardapioReferencia">Referencia do cardapio</param>
        /// <param name="mostrarSomentePedirMenu">Pegar mesas pelo pedir menu</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ItemMesaContaRelatorioDto> ObterMesasPorPeriodo(DateTime dataInicial, DateTime dataFinal, string garcomReferencia, long numeroMesaConta, string cardapioReferencia, bool mostrarSomentePedirMenu);

        /// <summary>
        /// Obter mesas por período e horário
        /// </summary>
        /// <param name="dataInicial">Data Inicial</param>
        /// <param name="dataFinal">Data Final</param>
        /// <param name="horaInicial">Hora Inicial</param>
        /// <param name="horaFinal">Hora Final</param>
        /// <param name="garcomReferencia">Referencia do garçon</param>
        /// <param name="numeroMesaConta">Número da mesa para localizar, se for nulo buscará todas as mesas</param>
        /// <param name="cardapioReferencia">Referencia do cardapio</param>
        /// <param name="mostrarSomentePedirMenu">Pegar mesas pelo pedir menu</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ItemMesaContaRelatorioDto> ObterMesasPorPeriodoEHorario(DateTime dataInicial, DateTime dataFinal, DateTime horaInicial, DateTime horaFinal, string garcomReferencia, long numeroMesaConta, string cardapioReferencia, bool mostrarSomentePedirMenu);

        /// <summary>
        /// Obter informações dos itens cancelados
        /// </summary>
        /// <param name="dataInicial">Data inicial</param>
        /// <param name="dataFinal">Data final</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItensMesaContaCanceladosRelatorioDto>> ObterInformacoesItensCancelados(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Obter ultimo pedido fechado de acordo com o documento da pessoa
        /// </summary>
        /// <param name="numeroNovaComanda">numero da nova comanda</param>
        /// <param name="numeroNovaMesa">numero da nova mesa</param>
        /// <param name="pessoaDocumento">documento da pessoa</param>
        /// <param name="garcomReferencia">referencia do garçon</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaDto>> ObterUltimoPedido(long numeroNovaComanda, int numeroNovaMesa, string pessoaDocumento, string garcomReferencia);

        /// <summary>
        /// Obter mesas por situação de um determinado período
        /// </summary>
        /// <param name="dataInicial">Data inicial</param>
        /// <param name="dataFinal">Data final</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaRelatorioResumoDto>> ObterMesasPorSituacao(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Obter o tempo de paramanencia da mesa e o consumo
        /// </summary>
        /// <param name="dataInicial">Data inicial</param>
        /// <param name="dataFinal">Data final</param>
        /// <param name="pessoaDocumento">documento da pessoa</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaPermancenciaConsumoRelatorioDto>> ObterTempoDePermanenciaEConsumo(DateTime dataInicial, DateTime dataFinal, string pessoaDocumento);

        /// <summary>
        /// Reabrir itens de mesas contas
        /// </summary>
        /// <param name="itensMesasContasReferencias">Referência itens mesas contas</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task ReabrirItensMesasContas(IEnumerable<string> itensMesasContasReferencias);

        /// <summary>
        /// Fechar os itens de mesas contas
        /// </summary>
        /// <param name="itensMesasContasParciais">Itens de mesas contas que será fechado</param>
        /// <returns>Retorna os itens para emissão fiscal</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMesaContaDto>> FecharItensMesasContas(IEnumerable<ItemMesaContaParcialDto> itensMesasContasParciais);

        /// <summary>
        /// Salvar mesa conta de crédito
        /// </summary>
        /// <param name="mesaContaCreditoDto">Mesa conta crédito dto</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SalvarMesaContaCredito(MesaContaCreditoDto mesaContaCreditoDto);

        /// <summary>
        /// Obter mesa conta crédito
        /// </summary>
        /// <param name="numerosMesasContas">Número das mesas contas</param>
        /// <param name="setarComoUtilizados">Indica se vai setar os itens como utilizados</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MesaContaCreditoDto>> ObterMesaContaCreditoNaoUtilizado(IEnumerable<long> numerosMesasContas, bool setarComoUtilizados);

        /// <summary>
        /// Obter mesas contas credito utilizadas em um determinado período
        /// </summary>
        /// <param name="numeroMesaConta">Número da mesa conta para pesquisar, se for 0 busca todos</param>
        /// <param name="dataInicial">Data inicial</param>
        /// <param name="dataFinal">Data final</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemEstornarMesaContaCreditoDto>> ObterMesaContaCreditoUtilizadoPorPeriodoENumeroMesaConta(long numeroMesaConta, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Reabrir créditos de mesas contas
        /// </summary>
        /// <param name="referenciasMesaContaCredito">Referência das mesas contas creditos</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ReabrirCreditosMesasContas(IEnumerable<string> referenciasMesaContaCredito);

        /// <summary>
        /// Remove mesa conta credito
        /// </summary>
        /// <param name="referencia">referencia da mesa conta credito</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RemoverMesaContaCredito(string referencia);

        /// <summary>
        /// Setar como cancelado os documentos fiscais não retorna os itens
        /// </summary>
        /// <param name="itensMesasContasReferencias">Itens mesas contas para setar como cancelado os documentos fiscais</param>
        /// <param name="nomeUsuarioAutorizouCancelamento">Nome do usuário que autorizou o cancelamento da venda</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(IEnumerable<string> itensMesasContasReferencias, string nomeUsuarioAutorizouCancelamento);

        /// <summary>
        /// Gerar pedido para o painel pedido do restaurante
        /// </summary>
        /// <param name="itensPedido">itens que será usados para gerar o pedido</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void GerarPedidoPainelPedidoRestaurante(IEnumerable<ItemPedidoRestauranteDto> itensPedido);

        /// <summary>
        /// Obter números das mesas contas que estão pendente de fechamento
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<long> ObterNumerosMesasPendentesFechamento();

        /// <summary>
        /// Ratear frete com os itens das mesas contas
        /// </summary>
        /// <param name="numero">Número do item mesa conta</param>
        /// <param name="totalFrete">Total de frete</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RatearFreteComItensMesaConta(long numero, decimal totalFrete);

        /// <summary>
        /// Obter dados do entregador com o número da mesa conta
        /// </summary>
        /// <param name="numerosMesaContaPedirMenu">Número de mesas contas que foram pedidas pelo pedir menu</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Application.Main.Dto.Cadastros.Mobile.EntregadorDto> ObterDadosEntregador(IEnumerable<long> numerosMesaContaPedirMenu);

        /// <summary>
        /// Setar mesa conta crédito como não utilizado
        /// </summary>
        /// <param name="idMesaContaCredito">código MesaContaCreditoDto</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarMesaContaCreditoParaNaoUtilizado(string idMesaContaCredito);
    }
}
