/*
 * Works out which report modules the current session may see and passes each one, already filled
 * with reports, to a callback supplied by the caller. Popular calls AdicionarModulo for a fixed
 * set of modules, then for further modules chosen by DadosSistema flags: segment, administrator,
 * support user and additional-module codes. AdicionarModulo hands the module type, the view right
 * and the item type to the session's VerificarPermissao. Its callback calls SetarService on the
 * item before passing it to the adicionar action. The callback therefore receives items in the
 * order Popular reaches them, and each arrives with its report list built.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Pessoa = MelriRa.Infrastructure.Crosscutting.Module.Pessoa;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class ItemModuloDisponibilidadeResolver
    {
        private readonly ISessaoService _sessaoService;
        private readonly IWService _service;
        /// <summary>
        /// Receives every ItemModulo that gets through, after SetarService has already run on it.
        /// </summary>
        private readonly Action<ItemModulo> _adicionar;

        public ItemModuloDisponibilidadeResolver(ISessaoService sessaoService, IWService service, Action<ItemModulo> adicionar)
        {
            _sessaoService = sessaoService;
            _service = service;
            _adicionar = adicionar;
        }

        public void Popular()
        {
            // Each of these unconditional entries still goes through VerificarPermissao with the
            // view-report right.
            AdicionarModulo<Pessoa, VisualizarRelatorio, PessoaItemModulo>();
            AdicionarModulo<ProdutoServico, VisualizarRelatorio, ProdutoServicoItemModulo>();
            AdicionarModulo<Grupo, VisualizarRelatorio, GrupoItemModulo>();
            AdicionarModulo<RelacaoVendedorCliente, VisualizarRelatorio, RelacaoVendedorClienteItemModulo>();

            AdicionarModulo<MovimentoConta, VisualizarRelatorio, MovimentoContaItemModulo>();
            AdicionarModulo<Pagamento, VisualizarRelatorio, PagamentoItemModulo>();
            AdicionarModulo<Recebimento, VisualizarRelatorio, RecebimentoItemModulo>();
            AdicionarModulo<MovimentacaoEntrada, VisualizarRelatorio, MovimentacaoEntradaItemModulo>();
            AdicionarModulo<MovimentacaoSaida, VisualizarRelatorio, MovimentacaoSaidaItemModulo>();

            AdicionarModulo<ConhecimentoTransporteEletronico, VisualizarRelatorio, ConhecimentoTransporteEletronicoItemModulo>();
            AdicionarModulo<ManifestoEletronicoDocumentoFiscal, VisualizarRelatorio, ManifestoEletronicoDocumentoFiscalItemModulo>();

            AdicionarModulo<Delivery, VisualizarRelatorio, DeliveryItemModulo>();
            AdicionarModulo<MovimentacaoCtrc, VisualizarRelatorio, CtrcItemModulo>();
            AdicionarModulo<Turno, VisualizarRelatorio, TurnoItemModulo>();
            AdicionarModulo<Cheque, VisualizarRelatorio, ChequeItemModulo>();

            AdicionarModulo<Transferencia, VisualizarRelatorio, TransferenciaItemModulo>();

            AdicionarModulo<Promocao, VisualizarRelatorio, PromocaoItemModulo>();
            AdicionarModulo<GestaoContrato, VisualizarRelatorio, GestaoContratoItemModulo>();
            AdicionarModulo<Kit, VisualizarRelatorio, KitItemModulo>();
            AdicionarModulo<Agendamento, VisualizarRelatorio, AgendamentoItemModulo>();

            AdicionarModulo<Animal, VisualizarRelatorio, AnimaisItemModulo>();
            AdicionarModulo<GestaoBoleto, VisualizarRelatorio, BoletosItemModulo>();
            AdicionarModulo<PromocaoScanntech, VisualizarRelatorio, PromocaoScanntechItemModulo>();

            // The rental module is left out only when DadosSistema.IsPet is set.
            if (!DadosSistema.IsPet) AdicionarModulo<Locacao, VisualizarRelatorio, LocacaoItemModulo>();
            // These three modules are offered only to administrators.
            if (DadosSistema.IsAdministrador)
            {
                AdicionarModulo<RomaneioCarga, VisualizarRelatorio, RomaneioCargaItemModulo>();
                AdicionarModulo<RomaneioConhecimentoTransporteEletronico, VisualizarRelatorio, RomaneioConhecimentoTransporteEletronicoItemModulo>();
                AdicionarModulo<GerenciadorTicket, VisualizarRelatorio, GerenciadorTicketItemModulo>();
            }

            // Administrators always get this module; other users need additional module 162.
            if (DadosSistema.IsAdministrador || DadosSistema.ContemModuloAdicional(162))
                AdicionarModulo<MenuRapido, VisualizarRelatorio, MenuRapidoItemModulo>();
            if (!DadosSistema.IsSistemaZenriZoMEI) AdicionarModulo<OperacaoFiscal, VisualizarRelatorio, OperacaoFiscalItemModulo>();

            // The fuel-station and pharmacy items are checked against the MovimentacaoSaida
            // permission, so they need that right as well as their segment flag.
            if (DadosSistema.IsPostoCombustivel) AdicionarModulo<MovimentacaoSaida, VisualizarRelatorio, PostoItemModulo>();

            if (DadosSistema.IsFarmacia) AdicionarModulo<MovimentacaoSaida, VisualizarRelatorio, FarmaciaItemModulo>();

            if (DadosSistema.IsRestauranteOuHotel) AdicionarModulo<Restaurante, VisualizarRelatorio, RestauranteItemModulo>();

            if (DadosSistema.IfoodDisponivel) AdicionarModulo<PedidoIfood, VisualizarRelatorio, PedidoIfoodItemModulo>();

            if (DadosSistema.IsIndustria) AdicionarModulo<Industria, VisualizarRelatorio, IndustriaItemModulo>();

            // Administrators, or sessions holding additional module 106, get the returns reports.
            if (DadosSistema.IsAdministrador || DadosSistema.ContemModuloAdicional(106))
                AdicionarModulo<Devolucao, VisualizarRelatorio, DevolucaoItemModulo>();

            // Administrators, or sessions holding additional module 66, get the delivery control
            // reports.
            if (DadosSistema.IsAdministrador || DadosSistema.ContemModuloAdicional(66))
                AdicionarModulo<ControleEntrega, VisualizarRelatorio, ControleEntregaItemModulo>();

            // Hotel sessions get both lodging modules together.
            if (DadosSistema.IsHotel)
            {
                AdicionarModulo<Hospedagem, VisualizarRelatorio, HospedagemItemModulo>();
                AdicionarModulo<AgrupamentoQuarto, VisualizarRelatorio, AgrupamentoQuartosItemModulo>();
            }

            // The auxiliary module skips VerificarPermissao and is added for any support-user
            // session, after SetarService has filled its reports.
            if (DadosSistema.UsuarioSuporteLogado)
            {
                var auxiliar = new AuxiliaresItemModulo();
                auxiliar.SetarService(_service);
                _adicionar(auxiliar);
            }

            // Any one of the three conditions is enough to add this module.
            if (DadosSistema.IsAdministrador || DadosSistema.IsGerencial ||
                DadosSistema.ContemModuloAdicional(60))
                AdicionarModulo<ManifestacaoDestinatario, VisualizarRelatorio, ManifestacaoDestinatarioItemModulo>();
        }

        /// <summary>
        /// TModulo and TDireito are passed only to the permission check, and TResult is the item
        /// type handed to the callback.
        /// </summary>
        private void AdicionarModulo<TModulo, TDireito, TResult>() where TResult : ItemModulo, new()
        {
            _sessaoService.Sessao.VerificarPermissao<TModulo, TDireito, TResult>(itemModulo =>
            {
                // SetarService runs before the item reaches _adicionar, so receivers never see an
                // empty report list from this path.
                itemModulo.SetarService(_service);
                _adicionar(itemModulo);
            });
        }
    }
}
