/*
 * Saves restaurant table-tab items that arrive either as desktop DTOs or as mobile DTOs, and saves
 * table reservations. Both public item overloads convert their DTOs into ItemMesaConta for the
 * company and hand them to one private Salvar. That method gives the whole batch one table number
 * and rejects items already on a closed tab. When enabled, it then creates or updates the kitchen
 * order-panel items and writes one turnstile file per tab. It finishes by persisting the items and
 * their PAF-ECF S records, in that order.
 */
#region

using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Adapter.DTO.Negocio;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService
        : Core.Contracts.AuxiliaresModulo.IRestauranteAppService
    {
        /// <summary>
        /// All repositories and services are supplied by the constructor and are readonly. Read and
        /// write access to the same aggregate comes through separate fields.
        /// </summary>
        private readonly IRepositoryBaseWrite<ItemMesaConta> _itemMesaContaRepositoryWrite;
        private readonly IRepositoryBaseWrite<ItemPedidoRestaurante> _itemPedidoRestauranteRepositoryWrite;
        private readonly IRepositoryRead<ItemPedidoRestaurante> _itemPedidoRestauranteRepositoryRead;
        private readonly IEventPublisher _eventPublisher;
        private readonly IRepositoryRead<ItemMesaConta> _itemMesaContaRepositoryRead;
        private readonly IRepositoryBaseWrite<ReservaMesa> _reservaMesaRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IContadorSenhaRepositoryWrite _contadorSenhaRepositoryWrite;
        private readonly IRepositoryRead<ReservaMesa> _reservaMesaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        private readonly IRepositoryRead<MesaContaClienteBloqueada> _mesaContaBloqueadaRepositoryRead;
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;
        private readonly IRequisicaoExternaRepositoryWrite _requisicaoExternaRepositoryWrite;
        private readonly IRepositoryEmpresaRead<RequisicaoExterna> _requisicaoExternaRepositoryRead;
        private readonly IRepositoryBaseWrite<MesaContaCredito> _mesaContaCreditoRepositoryWrite;
        private readonly IRepositoryRead<MesaContaCredito> _mesaContaCreditoRepositoryRead;
        private readonly IRepositoryBaseWrite<ItemMesaContaOcorrencia> _itemMesaContaOcorrenciaRepositoryWrite;
        private readonly IRepositoryRead<ItemMesaContaOcorrencia> _itemMesaContaOcorrenciaRepositoryRead;

        private readonly ISenhaAppService _senhaAppService;

        private readonly IRepositoryBaseWrite<ItemMesaContaEntregador> _itemMesaContaEntregadorRepositoryWrite;
        private readonly IRepositoryRead<ItemMesaContaEntregador> _itemMesaContaEntregadorRepositoryRead;


        /// <summary>
        /// Only stores the injected dependencies. There is no validation or other work here, so a
        /// missing dependency shows up only when a method first uses it.
        /// </summary>
        public RestauranteAppService(
            IRepositoryBaseWrite<ItemMesaConta> itemMesaContaRepositoryWrite,
            IRepositoryRead<ItemMesaConta> itemMesaContaRepositoryRead,
            IRepositoryBaseWrite<ReservaMesa> reservaMesaRepositoryWrite,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IContadorSenhaRepositoryWrite contadorSenhaRepositoryWrite,
            IRepositoryRead<ReservaMesa> reservaMesaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IRepositoryRead<Impressora> impressoraRepositoryRead,
            IRepositoryRead<MesaContaClienteBloqueada> mesaContaBloqueadaRepositoryRead,
            ICardapioRepositoryRead cardapioRepositoryRead,
            IRepositoryBaseWrite<ItemPedidoRestaurante> itemPedidoRestauranteRepositoryWrite,
            IRepositoryRead<ItemPedidoRestaurante> itemPedidoRestauranteRepositoryRead,
            IEventPublisher eventPublisher,
            IRequisicaoExternaRepositoryWrite requisicaoExternaRepositoryWrite,
            IRepositoryEmpresaRead<RequisicaoExterna> requisicaoExternaRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryBaseWrite<MesaContaCredito> mesaContaCreditoRepositoryWrite,
            IRepositoryRead<MesaContaCredito> mesaContaCreditoRepositoryRead,
            IRepositoryBaseWrite<ItemMesaContaOcorrencia> itemMesaContaOcorrenciaRepositoryWrite,
            IRepositoryRead<ItemMesaContaOcorrencia> itemMesaContaOcorrenciaRepositoryRead,
            ISenhaAppService senhaAppService,
            IRepositoryBaseWrite<ItemMesaContaEntregador> itemMesaContaEntregadorRepositoryWrite,
            IRepositoryRead<ItemMesaContaEntregador> itemMesaContaEntregadorRepositoryRead)
        {
            _itemMesaContaRepositoryWrite = itemMesaContaRepositoryWrite;
            _itemMesaContaRepositoryRead = itemMesaContaRepositoryRead;
            _reservaMesaRepositoryWrite = reservaMesaRepositoryWrite;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _contadorSenhaRepositoryWrite = contadorSenhaRepositoryWrite;
            _reservaMesaRepositoryRead = reservaMesaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _impressoraRepositoryRead = impressoraRepositoryRead;
            _mesaContaBloqueadaRepositoryRead = mesaContaBloqueadaRepositoryRead;
            _itemPedidoRestauranteRepositoryWrite = itemPedidoRestauranteRepositoryWrite;
            _itemPedidoRestauranteRepositoryRead = itemPedidoRestauranteRepositoryRead;
            _eventPublisher = eventPublisher;
            _requisicaoExternaRepositoryWrite = requisicaoExternaRepositoryWrite;
            _requisicaoExternaRepositoryRead = requisicaoExternaRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _mesaContaCreditoRepositoryWrite = mesaContaCreditoRepositoryWrite;
            _mesaContaCreditoRepositoryRead = mesaContaCreditoRepositoryRead;
            _itemMesaContaOcorrenciaRepositoryWrite = itemMesaContaOcorrenciaRepositoryWrite;
            _itemMesaContaOcorrenciaRepositoryRead = itemMesaContaOcorrenciaRepositoryRead;
            _senhaAppService = senhaAppService;
            _itemMesaContaEntregadorRepositoryWrite = itemMesaContaEntregadorRepositoryWrite;
            _itemMesaContaEntregadorRepositoryRead = itemMesaContaEntregadorRepositoryRead;
            _cardapioRepositoryRead = cardapioRepositoryRead;
        }


        /// <summary>
        /// Desktop entry point. The caller decides through
        /// restauranteImprimirAmbienteProducaoPainelPedido whether order-panel items may be
        /// generated for this save.
        /// </summary>
        public async Task Salvar(IEnumerable<Dto.Auxiliares.Restaurantes.ItemMesaContaDto> itens, string idEmpresa,
            string nomeUsuario, bool restauranteImprimirAmbienteProducaoPainelPedido)
        {
            // The DTOs are converted into domain items bound to idEmpresa before any check runs.
            var itensMesaConta = itens.MorfarCollection(idEmpresa).ToListEmptyWhenNull();

            await Salvar(itensMesaConta, idEmpresa, nomeUsuario, restauranteImprimirAmbienteProducaoPainelPedido);
        }

        /// <summary>
        /// Mobile entry point. It always passes true for the printing flag, so mobile orders reach
        /// the order panel whenever the company configuration has the panel enabled.
        /// </summary>
        public async Task Salvar(IEnumerable<Dto.Cadastros.Mobile.ItemMesaContaMobileDto> itens, string idEmpresa,
            string nomeUsuario)
        {
            var itensMesaConta = itens.MorfarCollectionMobile(idEmpresa).ToListEmptyWhenNull();

            await Salvar(itensMesaConta, idEmpresa, nomeUsuario, true);
        }

        /// <summary>
        /// Shared save path. The order of steps matters: validation runs first, then order-panel
        /// generation, which sets GeradoItemPedido on new items, then the turnstile files, and the
        /// item update last so those flags are persisted.
        /// </summary>
        private async Task Salvar(IEnumerable<ItemMesaConta> itens, string idEmpresa, string nomeUsuario,
            bool restauranteImprimirAmbienteProducaoPainelPedido)
        {
            // A null or empty batch returns before any check, file or write happens.
            if (itens.IsNull() || !itens.Any()) return;

            // Takes the table number of the item with the highest Id, because ordering ascending
            // and taking the last picks it. For example, items Id 3 on table 10 and Id 7 on table
            // 12 both end up on table 12. LastOrDefault cannot be null here because the batch is
            // known to be non-empty.
            var numeroMesa = itens.OrderBy(x => x.Id).LastOrDefault().NumeroMesa;

            foreach (var item in itens)
            {
                item.NumeroMesa = numeroMesa;
            }

            // Throws if any of these item Ids is already stored on a closed tab. This happens
            // before anything is written or any order item is generated.
            VerificarContaMesaFechada(itens.Select(i => i.Id.ToStringEmptyWhenDefault()), idEmpresa);
            // Only the first item's NumeroMesaConta is checked, so the batch is treated as
            // belonging to a single tab.
            VerificarMesaContaBloqueada(itens.FirstOrDefault().NumeroMesaConta, idEmpresa);

            CriarItensPedido(itens, idEmpresa, nomeUsuario, restauranteImprimirAmbienteProducaoPainelPedido);

            // Groups items by their origin tab when NumeroMesaContaOrigem is non-zero, otherwise
            // by their own tab. For example, items (origin 0, tab 5) and (origin 9, tab 5) give
            // keys 5 and 9, so two payment files are written.
            foreach (var grupo in itens.GroupBy(x => x.NumeroMesaContaOrigem.Equals(0L)
                ? x.NumeroMesaConta
                : x.NumeroMesaContaOrigem))
            {
                CriarArquivoCatraca(grupo.Key.ToString(), Evento.Pagamento);
            }

            // Persists the items, including the table number set above and any GeradoItemPedido
            // flag set by CriarItensPedido.
            await _itemMesaContaRepositoryWrite.UpdateAsync(itens);

            // PAF-ECF S records are saved from the same items after the item update.
            await _registroPafEcfRepositoryWrite.SalvarRegistrosS(itens);
        }

        /// <summary>
        /// Writes one turnstile file for a tab number and event. The matrix turnstile configuration
        /// is read again on each call, so once per tab group in Salvar.
        /// </summary>
        private void CriarArquivoCatraca(string numero, Evento evento)
        {
            var configuracaoServidorCatracas = _configuracaoServidorRepositoryRead.GetConfiguracaoCatracaMatriz();
            // No file is written when tab-file generation is disabled in the server configuration.
            if (!configuracaoServidorCatracas.GerarArquivosMesaContaCliente)
                return;

            var diretorio = configuracaoServidorCatracas.Diretorio;

            // A missing or empty directory also skips the file silently instead of failing the
            // save.
            if (string.IsNullOrEmpty(diretorio)) return;

            // The builder combines the target directory, tab number, event and the access-control
            // value taken from StatusComanda before saving the file.
            ArquivoCatracaFactorySi.Criar()
                .ComCaminhoDoArquivo(diretorio)
                .ComNumero(numero)
                .ComEvento(evento)
                .ComControleAcesso(configuracaoServidorCatracas.StatusComanda.Valor)
                .Salvar();
        }

        /// <summary>
        /// Keeps the order panel in step with the tab items. Each item falls into one of three
        /// cases: cancelled, not yet generated, or already generated.
        /// </summary>
        private void CriarItensPedido(IEnumerable<ItemMesaConta> itens, string idEmpresa, string nomeUsuario, bool restauranteImprimirAmbienteProducaoPainelPedido)
        {
            // Both gates must pass: the company setting UtilizarPainelPedidos and the caller's
            // flag. If either is false, nothing is generated and no event is published.
            var painelPedidos =
                _configuracaoRepositoryRead.Get(idEmpresa).Saida.UtilizarPainelPedidos;

            if (!painelPedidos.Valor)
                return;

            if (!restauranteImprimirAmbienteProducaoPainelPedido)
                return;

            var itensPedidoRestaurante = new List<ItemPedidoRestaurante>();

            foreach (var itemMesaConta in itens)
            {
                // For a cancelled tab item, the matching active order item, if one exists, gets
                // the current table number and is marked CanceladoMesaConta under nomeUsuario.
                // Without a match, the item is simply skipped.
                if (itemMesaConta.Cancelado)
                {
                    var itemPedidoRestaurante = ObterItemPedidoRestaurante(idEmpresa, itemMesaConta);

                    if (itemPedidoRestaurante.IsNotNull())
                    {
                        itemPedidoRestaurante.SetarNumeroMesa(itemMesaConta.NumeroMesa);
                        itemPedidoRestaurante.AlterarSituacao(nomeUsuario,
                            SituacaoItemPedidoRestaurante.CanceladoMesaConta);

                        itensPedidoRestaurante.Add(itemPedidoRestaurante);
                    }

                    continue;
                }

                // A tab item without a generated order item is flagged first, so a later save of
                // the same item does not create a second order item.
                if (!itemMesaConta.GeradoItemPedido)
                {
                    itemMesaConta.SetarGeradoItemPedido();
                    // Copies the tab item's data into a new order item. Add-ons are formatted like
                    // "  +1.5x Queijo", with at most three decimals. Removed components become
                    // uppercase lines like "SEM CEBOLA".
                    itensPedidoRestaurante.Add(
                        FluentFactory<ItemPedidoRestauranteFactory>.Init()
                            .SetarCodigo(itemMesaConta.Codigo)
                            .SetarDescricao(itemMesaConta.Descricao)
                            .SetarEmpresaReferencia(idEmpresa.TryParseReferencia())
                            .SetarGarcomReferencia(itemMesaConta.GarcomReferencia)
                            .SetarImpressoraProdutoReferencia(itemMesaConta.ImpressoraProdutoReferencia)
                            .SetarImpressoraReferencia(itemMesaConta.ImpressoraReferencia)
                            .SetarItemMesaContaReferencia(itemMesaConta.Id)
                            .SetarNumeroMesa(itemMesaConta.NumeroMesa)
                            .SetarNumeroMesaConta(itemMesaConta.NumeroMesaConta)
                            .SetarObservacoes(itemMesaConta.Observacoes)
                            .SetarPessoaNome(itemMesaConta.PessoaNome)
                            .SetarQuantidade(itemMesaConta.Quantidade)
                            .SetarUnidade(itemMesaConta.Unidade)
                            .SetarValorUnitario(itemMesaConta.ValorUnitario)
                            .SetarNomeUsuario(nomeUsuario)
                            .SetarAdicionais(itemMesaConta.Adicionais.Select(
                                adicional => string.Format("  +{0:0.###}x {1}", adicional.Quantidade,
                                    adicional.DescricaoTela)))
                            .SetarDelivery(itemMesaConta.Delivery)
                            .SetarDataHoraEntregaRetirada(itemMesaConta.DataHoraEntregaRetirada)
                            .SetarComponentesRemovidos(
                                itemMesaConta.ComponentesRemovidos.Select(componente => string
                                    .Format("SEM {0}", componente.ProdutoDescricao).ToUpper()))
                            .SetarTituloAutoAtendimento(itemMesaConta.TituloAutoAtendimento)
                            .Criar<ItemPedidoRestaurante>());
                    continue;
                }

                // An item that was already generated only has its table number refreshed on the
                // existing active order item. This keeps the panel in line with the table number
                // normalised in Salvar.
                var itemPedidoRestauranteAtualizarNumeroMesa = ObterItemPedidoRestaurante(idEmpresa, itemMesaConta);

                if (itemPedidoRestauranteAtualizarNumeroMesa.IsNotNull())
                {
                    itemPedidoRestauranteAtualizarNumeroMesa.SetarNumeroMesa(itemMesaConta.NumeroMesa);
                    itensPedidoRestaurante.Add(itemPedidoRestauranteAtualizarNumeroMesa);
                }
            }

            // All collected order items, whether new, cancelled or updated, go to the repository
            // in one call.
            _itemPedidoRestauranteRepositoryWrite.UpdateAsync(itensPedidoRestaurante);

            // The refresh event is published after every pass through the gates, even when no
            // order item was collected.
            _eventPublisher.Publish(new AtualizarItensPedidosRequest(idEmpresa));
        }

        /// <summary>
        /// Finds the company's order item that references this tab item's Id and is not cancelled.
        /// The result can be null, and callers check for that. Because cancelled order items are
        /// excluded, an order item already cancelled is not changed again.
        /// </summary>
        private ItemPedidoRestaurante ObterItemPedidoRestaurante(string idEmpresa, ItemMesaConta itemMesaConta)
        {
            var specification = ItemPedidoRestauranteSpecifications.PorIdItemMesaConta(
                EntityBaseEmpresaSpecification<ItemPedidoRestaurante>.PorEmpresa(idEmpresa), itemMesaConta.Id);
            specification = ItemPedidoRestauranteSpecifications.NaoCancelado(specification);

            return _itemPedidoRestauranteRepositoryRead.FindOne(specification);
        }

        /// <summary>
        /// Combines company, Id list and the Fechada situation into one query. Any single match is
        /// enough to reject the whole batch.
        /// </summary>
        private void VerificarContaMesaFechada(IEnumerable<string> idsItensMesaConta, string idEmpresa)
        {
            var specification = ItemMesaContaSpecification.PorSituacao(
                ItemMesaContaSpecification.PorId(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa),
                    idsItensMesaConta),
                SituacaoMesaConta.Fechada);

            var itemMesaContaFechada = _itemMesaContaRepositoryRead.Find(specification).Any();

            if (!itemMesaContaFechada) return;

            // A plain Exception with the message "Fechada" is thrown. Callers can only tell this
            // case apart by its message.
            throw new Exception("Fechada");
        }

        /// <summary>
        /// Converts the reservation DTO for the company and passes it straight to UpdateAsync, with
        /// no validation in this method.
        /// </summary>
        public async Task SalvarReserva(Dto.Auxiliares.Restaurantes.ReservaMesaDto reservaDto, string idEmpresa)
        {
            var reserva = reservaDto.Morfar(idEmpresa);

            await _reservaMesaRepositoryWrite.UpdateAsync(reserva);
        }
    }
}
