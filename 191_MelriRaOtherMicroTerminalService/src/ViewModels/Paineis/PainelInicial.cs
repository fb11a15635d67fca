/*
 * Runs the micro-terminal service behind the initial panel: starting creates a client actor and
 * sends it a product request, and the servers are built only when an
 * ObterProdutosMicroTerminalResponse event arrives. Each finished order from the server is sent to
 * the actor to be saved, then printed in the background. Stopping clears the terminal list,
 * finishes the server and releases the actor. A configuration event restarts everything, and a
 * lost-connection event stops it. The non-null state of _servidor and _actor decides what start,
 * stop and the commands are allowed to do.
 */
using Akka.Actor;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Balanca.Leitores;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ImpressoraNaoFiscal;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Other.MicroTerminalService.Infraestrutura;
using MelriRa.Other.MicroTerminalService.Infraestrutura.Events;
using MelriRa.Other.MicroTerminalService.Main;
using MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Config;

namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    public class PainelInicial : UpdateViewBindableBase, IPainelMicroTerminal
    {
        /// <summary>
        /// Replaced whenever a ConfiguracaoMicroTerminal event arrives, so later starts and saves
        /// use the newest terminals, company id and server address.
        /// </summary>
        private ConfiguracaoMicroTerminal _configuracao;
        /// <summary>
        /// Non-null only while terminals are being served; the stop and start command predicates
        /// test it.
        /// </summary>
        private MicroTerminalServer _servidor;
        private readonly IClientActorSystem _clientActorSystem;
        /// <summary>
        /// Created by IniciarServicos and released by PararServidores; while set, IniciarServicos
        /// will not create a second actor, and finished orders are sent to it to be saved.
        /// </summary>
        private IActorRef _actor;
        /// <summary>
        /// One printer instance shared by every background print task; each group supplies its own
        /// path and feed.
        /// </summary>
        private readonly ImpressoraNaoFiscal _impressoraNaoFiscal;

        public Lista<string> ListaMicroTerminal { get; set; } = new Lista<string>();

        public PainelInicial(ConfiguracaoMicroTerminal configuracao, IEventPublisher eventPublisher, IClientActorSystem clientActorSystem)
        {
            _configuracao = configuracao;
            _clientActorSystem = clientActorSystem;

            // A new configuration clears the messages and restarts: stop first so the old server
            // and actor are released, then start with the new terminals.
            eventPublisher.GetEvent<ConfiguracaoMicroTerminal>(config =>
            {
                _configuracao = config;
                LimparLista();
                ReiniciarServicos();
            });
            // The servers are built here rather than in IniciarServicos because the steps need the
            // product, waiter and blocked-table lists that this response carries.
            eventPublisher.GetEvent<ObterProdutosMicroTerminalResponse>(response =>
            {
                InicializarServidores(response.Produtos, response.Vendedores, response.MesasContasBloqueadas, response.NumeroMaximoMesasContasCliente);
            });
            eventPublisher.GetEvent<ProdutosNaoCadastradosResponse>(response => ThreadPrincipal.Executar(() => ListaInformacoes.MostrarErro(response.Mensagem)));
            // Losing the connection stops the servers and the actor, so a later start requests the
            // products again.
            eventPublisher.GetEvent<MicroTerminalSemConexaoServidor>(response =>
            {
                ThreadPrincipal.Executar(() => ListaInformacoes.MostrarErro(response.Mensagem));
                PararServicos();
            });

            _impressoraNaoFiscal = new ImpressoraNaoFiscal(new ConfiguracaoImpressoraNaoFiscal(0.5m, 0.5m, "Nenhuma", false, 1, false, true, false));
            ListaInformacoes = new InformacoesService();
            // Stop is enabled only with a running server and start only without one; each side
            // raises the other's CanExecuteChanged when it changes _servidor.
            PararServicoCommand = new DelegateCommand(PararServicos, () => _servidor != null);
            IniciarServicoCommand = new DelegateCommand(IniciarServicos, () => _servidor == null);
            LimparListaCommand = new DelegateCommand(LimparLista);
        }

        private void LimparLista()
        {
            ListaInformacoes.Limpar();
        }

        private void ReiniciarServicos()
        {
            PararServicos();
            IniciarServicos();
        }

        /// <summary>
        /// Stops the server first, then the actor; the actor is released even when no server was
        /// built, for example when stopping while the product response is still pending.
        /// </summary>
        private void PararServidores()
        {
            if (_servidor != null)
            {
                // Unsubscribed before Finalizar so an order finishing during shutdown no longer
                // reaches this panel.
                _servidor.ConcluiuPedidoEvent -= ServidorOnConcluiuPedidoEvent;
                _servidor.Finalizar();
                _servidor = null;
                ThreadPrincipal.Executar(() =>
                {
                    ListaInformacoes.MostrarInformacao("Serviço parado!");
                    IniciarServicoCommand.RaiseCanExecuteChanged();
                });
            }

            if (_actor == null)
                return;

            _clientActorSystem.Finalizar(_actor);
            _actor = null;
        }

        private void InicializarServidores(IEnumerable<ProdutoMicroTerminal> produtos, IEnumerable<VendedorGarcom> vendedores, IEnumerable<MesaContaClienteBloqueadaMicroTerminal> mesasContasBloqueadas, int numeroMaximoMesasContasCliente)
        {
            // A second product response while a server is already running is ignored.
            if (_servidor != null)
            {
                return;
            }

            var configuracoes = new List<MtConfiguracao>();

            // Each terminal gets its own step sequence. For example, one that asks for a waiter
            // but has no automatic product gets Numero, Garcom, Produto, Mensagem.
            foreach (var terminal in _configuracao.Terminais)
            {
                var passos = new List<MtPasso>
                {
                    new MtPassoNumero(mesasContasBloqueadas, numeroMaximoMesasContasCliente)
                };

                if (terminal.SolicitarVendedorGarcom)
                {
                    passos.Add(new MtPassoGarcom(vendedores));
                }

                if (terminal.UtilizarProdutoAutomatico)
                {
                    passos.Add(new MtPassoProdutoAutomatico(terminal.CodigoInternoProdutoAutomatico, terminal.FinalizarProdutoAutomatico, produtos));
                }

                passos.Add(new MtPassoProduto(produtos));
                passos.Add(new MtPassoMensagem());

                configuracoes.Add(new MtConfiguracao(terminal.Marca, terminal.Ip, terminal.MarcaBalanca, terminal.ModeloBalanca, terminal.PortaBalanca, terminal.PortaLeitor, new Passos(passos)));
            }

            // The handler is attached before Inicializar, so no finished order can arrive unheard.
            // If Inicializar throws, _servidor stays set and start stays disabled until a stop.
            _servidor = new MicroTerminalServer(configuracoes);
            _servidor.ConcluiuPedidoEvent += ServidorOnConcluiuPedidoEvent;

            try
            {
                _servidor.Inicializar();
                ThreadPrincipal.Executar(() =>
                {
                    ListaInformacoes.MostrarAviso("Serviço iniciado!");
                    PararServicoCommand.RaiseCanExecuteChanged();
                    ListaMicroTerminal.Limpar();
                    ListaMicroTerminal.Adicionar(_configuracao.Terminais.Select(x => string.Format("{0}  ({1})", x.Ip, x.Descricao)));
                });
            }
            catch (Exception e)
            {
                ThreadPrincipal.Executar(() => ListaInformacoes.MostrarAviso("Erro ao iniciar serviço:"));
                ThreadPrincipal.Executar(() => ListaInformacoes.MostrarErro(e.Message));
            }
        }

        /// <summary>
        /// An order with no items is neither saved nor printed. A saved order is handed to the
        /// actor first and printed afterwards, off the calling thread.
        /// </summary>
        private void ServidorOnConcluiuPedidoEvent(object sender, Pedido pedido)
        {
            if (!pedido.Itens.Any())
                return;

            _actor.Tell(new SalvarPedidoRequest(_configuracao.IdEmpresa, _configuracao.IpServidor, pedido));

            Imprimir(pedido);
        }

        private void Imprimir(Pedido pedido)
        {
            Task.Factory.StartNew(() =>
            {
                // Items without a printer path are not printed. Items sharing a path print
                // together. For example, items on paths A, A and B give one slip with two lines
                // for A and one slip for B.
                var grupos = pedido.Itens.Where(x => !string.IsNullOrWhiteSpace(x.Produto.CaminhoImpressora)).GroupBy(x => x.Produto.CaminhoImpressora);

                foreach (var grupo in grupos)
                {
                    // Path and feed come from the group's first item; every item in a group has
                    // the same path.
                    var caminho = grupo.FirstOrDefault().Produto.CaminhoImpressora;
                    var avanco = grupo.FirstOrDefault().Produto.AvancoImpressora;
                    var impresso = CriarImpresso(grupo, pedido.Numero, pedido.VendedorGarcom?.Nome);
                    try
                    {
                        // A failing printer does not stop the other groups from printing.
                        _impressoraNaoFiscal.Imprimir(impresso, caminho, avanco, false);
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }

        /// <summary>
        /// Builds a 36-column slip. The header "{0,-32} QTD" pads PRODUTO to 32, then a space and
        /// QTD, for 32+1+3=36. The vendor line is added only when a name is present.
        /// </summary>
        private IEnumerable<string> CriarImpresso(IEnumerable<ProdutoMicroTerminalQuantidade> itens, long numero, string vendedor)
        {
            List<string> impresso = new List<string>
            {
                string.Format("IMPRESSO PEDIDO {0}", numero)
            };
            if (!string.IsNullOrWhiteSpace(vendedor))
            {
                impresso.Add(string.Format("VENDEDOR: {0,-28}", HelperString.CopiarTexto(vendedor, 0, 28, true)));
            }

            impresso.Add("".PadRight(36, '-'));
            impresso.Add(string.Format("{0,-32} QTD", "PRODUTO"));
            impresso.Add("".PadRight(36, '-'));
            foreach (var item in itens)
            {
                // The description is padded to 29 and the quantity is right-aligned in 6 with
                // three decimals, so 1.5 prints as " 1.500".
                impresso.Add(string.Format("\x02{0,-29} {1,6:0.000}", HelperString.CopiarTexto(item.Produto.Descricao.ToUpper(), 28), item.Quantidade));
                impresso.Add("".PadRight(36, '-'));
            }
            // The total adds the quantities across all items in the group, e.g. 1.5 and 2 give
            // 3.5.
            impresso.Add(string.Format("Soma da quantidade de itens: {0}", itens.Sum(x => x.Quantidade)));
            impresso.Add(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss").PadLeft(15));
            impresso.Add(new string('-', 36));
            return impresso;
        }

        /// <summary>
        /// Showing the panel starts the services and hiding it stops them; the selector calls these
        /// when it switches panels.
        /// </summary>
        public void Load()
        {
            IniciarServicos();
        }

        public void Unload()
        {
            PararServicos();
        }

        private void IniciarServicos()
        {
            try
            {
                // With no terminals configured, only a warning is shown and no actor is created.
                if (!_configuracao.MicrosTerminaisConfigurados)
                {
                    ListaInformacoes.MostrarAviso(new MicroTerminalNaoConfigurado().Mensagem);
                    return;
                }

                if (_actor != null)
                    return;

                ListaInformacoes.MostrarInformacao("Iniciando...");

                _actor = _clientActorSystem.Criar<MicroTerminalClientActor>();
                // Ends after sending the request; the server start continues in the
                // ObterProdutosMicroTerminalResponse handler.
                _actor.Tell(new ObterProdutosMicroTerminalRequest(_configuracao.IdEmpresa, _configuracao.IpServidor));
            }
            catch (Exception e)
            {
                ListaInformacoes.MostrarAviso("Erro ao iniciar serviço:");
                ListaInformacoes.MostrarErro(e.Message);
            }
        }

        public void PararServicos()
        {
            try
            {
                // With no terminals configured, nothing is cleared or stopped, even if an actor
                // exists.
                if (!_configuracao.MicrosTerminaisConfigurados)
                {
                    return;
                }
                ThreadPrincipal.Executar(() => ListaMicroTerminal.Limpar());
                PararServidores();
            }
            catch (Exception e)
            {
                ThreadPrincipal.Executar(() => ListaInformacoes.MostrarAviso("Erro ao parar serviço:"));
                ThreadPrincipal.Executar(() => ListaInformacoes.MostrarErro(e.Message));
            }
        }

        public InformacoesService ListaInformacoes { get; set; }
        public DelegateCommand PararServicoCommand { get; set; }
        public DelegateCommand IniciarServicoCommand { get; set; }
        public System.Windows.Input.ICommand LimparListaCommand { get; set; }
    }
}
