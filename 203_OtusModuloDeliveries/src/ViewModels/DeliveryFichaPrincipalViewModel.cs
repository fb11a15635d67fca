/*
 * Runs the delivery order screen: one attendance form wrapping an order form is hosted, and
 * commands finalize the order, discard it, or open the deliveries screen. Finalizing totals the
 * order, adds a single receipt installment, marks it as awaiting delivery and fills in a
 * salesperson before sending it to the delivery module service. The saved order is then split by
 * each product's printer into production tickets, and order copies can be printed if the user
 * asks. The order form's validation event drives when the finalize and cancel commands are
 * enabled.
 */
namespace Otus.Modulo.Deliveries.ViewModels
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
    using MelriRa.Infrastructure.Crosscutting.Service.IdentificacaoChamada;
    using MelriRa.Infrastructure.Crosscutting.ValueObject;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using Modulo.Deliveries.ViewModels.Atendimentos;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Services;
    using Otus.Infraestrutura.ViewModels;
    using Prism.Regions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using ModelDadosSistema = Otus.Infraestrutura.Models.DadosSistema;
    using Pessoa = MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto;
    using Conta = MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto;

    /// <summary>
    /// ViewModel DeliveryFicha
    /// </summary>
	public class DeliveryFichaPrincipalViewModel : FichaMultiAbaBaseViewModel
    {
        #region Attributes

        /// <summary>
        /// Loads the product records behind the order items so their printers are known when
        /// production tickets are built.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// Service channel used to finalize the order; it is also handed to the attendance form and
        /// to the order print service.
        /// </summary>
        private readonly MelriRa.Infrastructure.Crosscutting.Interfaces.IWService _service;
        /// <summary>
        /// Session taken from the session service once at construction and passed to the order
        /// print service.
        /// </summary>
        private readonly Infraestrutura.Interfaces.ISessao _sessao;
        /// <summary>
        /// Printer used both for production tickets and, through ImpressaoPedidoService, for the
        /// order copies.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        #endregion

        #region Construtores
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="service"></param>
        /// <param name="notificacao"></param>
        /// <param name="identificadorDeChamadaService"></param>
        /// <param name="sessao"></param>
        /// <param name="impressoraNaoFiscalService"></param>
        /// <param name="interacaoBarraTarrefaService"></param>
        /// <param name="autenticacaoService"></param>
        /// <param name="produtoServicoEmpresaRepositoryRead"></param>
        /// <param name="balancaService"></param>
        public DeliveryFichaPrincipalViewModel(
            MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service,
            MelriRa.Infrastructure.Crosscutting.Interfaces.INotificacao notificacao,
            IIdentificadorDeChamadaService identificadorDeChamadaService,
            Otus.Infraestrutura.Interfaces.ISessaoService sessao,
            IImpressoraNaoFiscalService impressoraNaoFiscalService,
            Otus.Infraestrutura.Interfaces.IInteracaoBarraTarrefaService interacaoBarraTarrefaService,
            Otus.Infraestrutura.Interfaces.IAutenticacaoService autenticacaoService,
            MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            Otus.Infraestrutura.Interfaces.IBalancaService balancaService)
        {
            _service = service;
            _sessao = sessao.Sessao;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;

            // Only this one form is added, and every member below casts the selected item to
            // AtendimentoFormulario and its Formulario to PedidosFormulario, so those casts hold
            // only while this form stays selected.
            this.AdicionarFormulario(new AtendimentoFormulario(service, this, notificacao, identificadorDeChamadaService, interacaoBarraTarrefaService, autenticacaoService, balancaService));
            // Must run before the event subscription below, which reads ItemSelecionado to find
            // the order form.
            ListaFormularios.PosicionarNoPrimeiro();

            // Finalize and cancel have CanExecute predicates that the UI re-queries when
            // OnValidouEvent raises CanExecuteChanged; opening deliveries is always enabled.
            EfetivarMovimentacaoCommand = new DelegateCommand(EfetivarMovimentacao, PodeEfetivarMovimentacao);
            CancelarMovimentacaoCommand = new DelegateCommand(CancelarMovimentacao, PodeCancelarMovimentacao);
            AbrirEntregasCommand = new DelegateCommand(AbrirEntregas);

            ((PedidosFormulario)((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Formulario).ValidouEvent += OnValidouEvent;
        }

        /// <summary>
        /// Abrir tela de entregas
        /// </summary>
        private void AbrirEntregas()
        {
            // Navigates to the deliveries view, passing ItemModuloCreator with the value 85
            // unchanged.
            var navigationParameters = new NavigationParameters { { "ItemModuloCreator", 85 } };
            Navegar("EntregasDeliveryFichaPrincipalView", x => { }, navigationParameters);
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Ignores the sender and the flag; it only makes the UI re-evaluate both commands after
        /// the order form validates.
        /// </summary>
        private void OnValidouEvent(object sender, bool b)
        {
            CancelarMovimentacaoCommand.RaiseCanExecuteChanged();
            EfetivarMovimentacaoCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Properties

        /// <summary>
        /// EfetivarMovimentacaoCommand
        /// </summary>
        public DelegateCommand EfetivarMovimentacaoCommand { get; set; }

        /// <summary>
        /// CancelarMovimentacaoCommand
        /// </summary>
        public DelegateCommand CancelarMovimentacaoCommand { get; set; }
        /// <summary>
        /// Abrir Entregas delivery
        /// </summary>
        public DelegateCommand AbrirEntregasCommand { get; set; }
        #endregion

        #region EfetivarMovimentacao

        /// <summary>
        /// True only when the list exists, the selected item is an AtendimentoFormulario and that
        /// form is flagged Valido; EfetivarMovimentacao clears Valido in its finally block after
        /// every attempt.
        /// </summary>
        private bool PodeEfetivarMovimentacao()
        {
            return ListaFormularios != null
                   && ListaFormularios.ItemSelecionado.Is<AtendimentoFormulario>()
                   && ((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Valido;
        }

        /// <summary>
        /// Runs the steps in a fixed order: totals, freight modality, installment, delivery
        /// situation, salesperson, save, production print, optional order print, form reset. Being
        /// async void, it catches everything inside and reports errors in a dialog.
        /// </summary>
        private async void EfetivarMovimentacao()
        {
            // Any failure skips the reset, so the order stays on screen; the finally block still
            // clears Valido either way.
            try
            {
                ((PedidosFormulario)((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Formulario).TotalizarMovimentacao();
                // Read after TotalizarMovimentacao so that Total and TotalFrete reflect the
                // current items before the installment is built from them.
                var movimentacao = ((PedidosFormulario)((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Formulario).MovimentacaoDto;

                // Freight modality is only set when a freight value was entered; with zero freight
                // it is left as it was.
                if (movimentacao.TotalFrete > 0)
                {
                    movimentacao.ModalidadeFrete.Codigo = 1; //Cif
                }

                //Obter Valor movimentado para gerar parcela de recebimento por dinheiro ja em sequencia depois de totalizado pois precisa ser adicionado no objeto movimentacaoDto
                GerarParcelas(ref movimentacao);
                //Você criou o Pedido e vai sair para o cliente 
                //Desta forma ja deixa startado a situação de entrega que vai sair para o cliente caso seja a entrega.
                movimentacao.SituacaoEntrega = new AguardandoEntregaDto();

                // Uses the order's salesperson if set; otherwise the first item with a
                // salesperson, else a PessoaDtoNull. Example: order unset, items with none, A, B
                // gives A.
                var vendedorMov = movimentacao.VendedorResponsavel.Is<PessoaDtoNull>() ?
                    movimentacao.Itens.FirstOrDefault(x => !x.VendedorResponsavel.Is<PessoaDtoNull>())?.VendedorResponsavel ??
                    new PessoaDtoNull() : movimentacao.VendedorResponsavel;
                movimentacao.VendedorResponsavel = vendedorMov;

                // Saves through the delivery module service; the returned dto, not the local one,
                // feeds the production tickets and the order print.
                var movimentacaoDto = await _service.Canal<IDeliveryModuleService, Task<MovimentacaoDto>>(service => service.EfetivarAsync(movimentacao));

                // Not awaited, so the confirmation dialog below may appear while production
                // tickets are still being built or printed.
                ImprimirAmbienteProducao(movimentacaoDto);

                // On Yes the order is printed NumeroViasDelivery times, using the freight from the
                // local order; a value of 0 prints nothing.
                if (DialogoFactory.MostrarDialogoSimNao("Movimentação concluída com sucesso. Deseja imprimir o pedido agora?", false, alinhamento: HorizontalAlignment.Center) == MessageBoxResult.Yes)
                {
                    #region Delivery
                    var impressoraNaoFiscalService = new ImpressaoPedidoService(_service, movimentacaoDto, movimentacao.TotalFrete, _sessao, _impressoraNaoFiscalService);
                    for (var i = 0; i < ModelDadosSistema.ConfiguracaoDto.Saida.NumeroViasDelivery.Valor; i++)
                        impressoraNaoFiscalService.ImprimirPedido();
                    #endregion
                }
                ((PedidosFormulario)((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Formulario).ReiniciarFormulario();
            }
            catch (Exception e)
            {
                // Shows the exception message and leaves the form as it was so the user can try
                // again.
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, alinhamento: HorizontalAlignment.Center);
            }
            finally
            {
                ((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Valido = false;
            }
        }

        /// <summary>
        /// Prints one ticket per printer that has a path, each listing only the order items whose
        /// products use that printer.
        /// </summary>
        private async void ImprimirAmbienteProducao(MovimentacaoDto movimentacaoDto)
        {
            var identificadorProdutoServicos = movimentacaoDto.Itens.Select(x => x.ProdutoServicoEmpresaReferencia);
            // Each item reference is parsed into an id and all products are loaded in a single
            // query.
            var itensMovimento = await _produtoServicoEmpresaRepositoryRead.AggregateIn(identificadorProdutoServicos.Select(x => HelperObjectId.TryParseReferencia(x)));
            // Products that have any printer, used only for the ticket header count and names;
            // unlike the grouping below, it keeps printers without a path.
            var itemsWithImpressora = itensMovimento.Where(p => p.Impressora.IsNotNull());
            var index = 0;
            // Groups by printer id and drops products whose printer is missing or has an empty
            // path, so those items get no ticket.
            var agrupPorImpressora = (from item in itensMovimento
                                      where !string.IsNullOrEmpty(item.Impressora?.Caminho)
                                      group item by item.Impressora.Id);

            foreach (var itensImpressora in agrupPorImpressora)
            {
                index++;
                var impressora = itensImpressora.First().Impressora;
                // Matches order items whose reference equals a grouped product's Id as a string;
                // cancelled items are kept and flagged on the ticket.
                var itensPedido = movimentacaoDto.Itens.Where(x => itensImpressora.Select(i => i.Id.ToString()).Contains(x.ProdutoServicoEmpresaReferencia));

                // Header like "2/3 - A,B,C": ticket index, number of distinct printer ids among
                // products with a printer, then their distinct descriptions.
                var identificador = string.Format("{0}/{1} - {2}", index, itemsWithImpressora.GroupBy(g => g.Impressora.Id).Distinct().Count()
                    , string.Join(",", itemsWithImpressora.Select(x => x.Impressora.Descricao).Distinct()));

                var impresso = CriarImpresso(movimentacaoDto, itensPedido, identificador, impressora.Descricao);

                // The configuration picks highlighted or normal printing; the printer's path and
                // paper feed go to either call.
                if (ModelDadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                    _impressoraNaoFiscalService.ImprimirComDestaque(impresso, impressora.Caminho, impressora.AvancoPapel);
                else
                    _impressoraNaoFiscalService.Imprimir(impresso, impressora.Caminho, impressora.AvancoPapel);
            }
        }

        /// <summary>
        /// Criar Impresso
        /// </summary>
        /// <param name="movimentacaoDto"></param>
        /// <param name="itens"></param>
        /// <param name="ambientesProducao"></param>
        /// <param name="ambiente"></param>
        /// <returns></returns>
        private IEnumerable<string> CriarImpresso(MovimentacaoDto movimentacaoDto, IEnumerable<ItemDto> itens, string ambientesProducao, string ambiente)
        {
            // Line width used by the banners: 32 columns on a narrow roll, 42 otherwise.
            var caracteres = ModelDadosSistema.TamanhoBobina == TamanhoBobina.Estreita ? 32 : 42;
            var linhas = new List<string>();
            // The delivery banner is printed both at the top and, inside each layout, at the
            // bottom of the ticket.
            AdicionarInformacaoDeliveryImpressoPedido(caracteres, linhas);
            // A missing setting counts as false, so the environment block is then left out.
            if (ModelDadosSistema.ConfiguracaoDto.Saida.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao?.Valor ?? false)
            {
                AdicionarInformacaoAmbienteProducao(ambientesProducao, ambiente, caracteres, linhas);
            }
            // Narrow layout fills 32 columns: a 25-column description, a space and a 6-column
            // quantity.
            if (ModelDadosSistema.TamanhoBobina == TamanhoBobina.Estreita)
            {
                linhas.Add($"IMPRESSO PEDIDO: {movimentacaoDto.Numero}");
                linhas.Add("".PadRight(32, '-'));
                linhas.Add(ModelDadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor ? $"{"CODIGO - DESCRICAO",-27} QTD" : $"{"DESCRICAO",-27} QTD");
                linhas.Add("".PadRight(32, '-'));
                foreach (var item in itens)
                {
                    if (item.Cancelado)
                    {
                        // Banner printed above a cancelled item: 10 '#' plus " CANCELADO ", which
                        // is already longer than 10 and so gets no padding.
                        linhas.Add("".PadLeft(10, '#') + " CANCELADO ".PadRight(10, '#'));
                    }
                    var descricao = ModelDadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor ? $"{item.ProdutoServico.CodigoInterno} - {item.ProdutoServico.Descricao.ToUpper()}" : $"{item.ProdutoServico.Descricao.ToUpper()}";
                    // Descriptions over 25 characters take two lines: offset 0 length 32 as a full
                    // line, then offset 32 length 24 beside the quantity, shown with up to three
                    // decimals.
                    if (descricao.Length > 25)
                    {
                        linhas.Add($"{HelperString.CopiarTexto(HelperString.RemoverAcentos(descricao, false), 0, 32, true),-32}");
                        linhas.Add($"{HelperString.CopiarTexto(HelperString.RemoverAcentos(descricao, false), 32, 24, true),-25} {item.Quantidade,6:0.###}");
                    }
                    else
                    {
                        // A short description is cut to 24 characters and padded to 25 before the
                        // quantity.
                        linhas.Add($"{HelperString.CopiarTexto(HelperString.RemoverAcentos(descricao, false), 0, 24, true).ToUpper(),-25} {item.Quantidade,6:0.###}");
                    }
                    // A typed note gets its own line, prefixed with "--" and not trimmed to the
                    // roll width.
                    if (!string.IsNullOrEmpty(item.ObservacaoDigitada))
                        linhas.Add($"-- {item.ObservacaoDigitada}");
                    linhas.Add("".PadRight(32, '-'));
                }
                // The total quantity leaves out cancelled items, though they are still listed
                // above.
                linhas.Add($"Soma da quantidade de itens: {itens.Where(x => !x.Cancelado).Sum(x => x.Quantidade)}");
                // Prints the local time at which the ticket is built, not a time stored on the
                // order.
                linhas.Add($"{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")}");
                linhas.Add(new string('-', 32));
                AdicionarInformacaoDeliveryImpressoPedido(caracteres, linhas);
            }
            else
            {
                // Wide layout uses 40-column separators, while the banners use 42 columns.
                linhas.Add($"IMPRESSO PEDIDO: {movimentacaoDto.Numero}");
                linhas.Add("".PadRight(40, '-'));
                linhas.Add(ModelDadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor ? $"{"CODIGO - DESCRICAO",-36} QTD" : $"{"DESCRICAO",-36} QTD");
                linhas.Add("".PadRight(40, '-'));
                foreach (var item in itens)
                {
                    if (item.Cancelado)
                    {
                        linhas.Add("".PadLeft(14, '#') + " CANCELADO ".PadRight(26, '#'));
                    }
                    var descricao = ModelDadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor ? $"{item.ProdutoServico.CodigoInterno} - {item.ProdutoServico.Descricao.ToUpper()}" : $"{item.ProdutoServico.Descricao.ToUpper()}";
                    // Descriptions over 33 characters are split at offset 40, the rest taking 33
                    // columns; quantities here always show three decimals.
                    if (descricao.Length > 33)
                    {
                        linhas.Add($"{HelperString.CopiarTexto(HelperString.RemoverAcentos(descricao, false), 0, 40, true),-40}");
                        linhas.Add($"{HelperString.CopiarTexto(HelperString.RemoverAcentos(descricao, false), 40, 33, true),-33} {item.Quantidade,6:0.000}");
                    }
                    else
                    {
                        // A short description is cut to 32 characters and padded to 33 before the
                        // quantity.
                        linhas.Add($"{HelperString.CopiarTexto(HelperString.RemoverAcentos(descricao, false), 0, 32, true),-33} {item.Quantidade,6:0.000}");
                    }
                    if (!string.IsNullOrEmpty(item.ObservacaoDigitada))
                        linhas.Add($"-- {item.ObservacaoDigitada}");
                    linhas.Add("".PadRight(40, '-'));
                }
                
                linhas.Add($"Soma da quantidade de itens: {itens.Where(x => !x.Cancelado).Sum(x => x.Quantidade)}");
                linhas.Add($"{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss").PadLeft(15)}");
                linhas.Add(new string('-', 40));
                AdicionarInformacaoDeliveryImpressoPedido(caracteres, linhas);
            }

            return linhas;
        }

        /// <summary>
        /// Centers the environment name between dashes. Example: width 32 and a 7-letter name give
        /// 25 spaces, 12 leading and 11 trailing dashes, 32 columns in all. A name as long as the
        /// width makes a negative pad width, which PadLeft/PadRight reject with an exception.
        /// </summary>
        private static void AdicionarInformacaoAmbienteProducao(string ambientesToText, string ambiente, int caracteres, ICollection<string> linhas)
        {
            var spaces = caracteres - ambiente.Length;
            var beginTraco = "".PadLeft((spaces - 1) / 2, '-');
            var endTraco = "".PadRight((spaces - 2) / 2, '-');
            linhas.Add("".PadRight(caracteres, '-'));
            linhas.Add($"{beginTraco} {ambiente.ToUpper()} {endTraco}");
            linhas.Add("".PadRight(caracteres, '-'));
            linhas.Add($"{ambientesToText.ToUpper()}");
            linhas.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// " DELIVERY - ENTREGA " is 20 characters, so each side gets (width - 20) / 2 '#': 6 on a
        /// 32-column roll, 11 on 42.
        /// </summary>
        private static void AdicionarInformacaoDeliveryImpressoPedido(int caracteres, ICollection<string> linhas)
        {
            var subHasTag = "".PadLeft((caracteres - 20) / 2, '#');
            var endHasTag = "".PadRight((caracteres - 20) / 2, '#');
            linhas.Add("".PadRight(caracteres, '#'));
            linhas.Add($"{subHasTag} DELIVERY - ENTREGA {endHasTag}");
            linhas.Add("".PadRight(caracteres, '#'));
        }

        /// <summary>
        /// Builds one receipt for the full order total, due today, and stores it as the order's
        /// only payment entry. The dto is changed in place; the ref variable is never reassigned.
        /// </summary>
        private void GerarParcelas(ref MovimentacaoDto movimentacaoDto)
        {
            bool parcelasDiferenteDelivery = false;

            // Looks for the totalization tab in the order form; if it is missing, the flag stays
            // false.
            var aba = ((PedidosFormulario)((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Formulario)
                .Abas.FirstOrDefault(aba => aba is TotalizacaoAbaViewModel);
            // The flag is set only when the selected payment option is a Cartao.
            if (aba.IsNotNull())
                parcelasDiferenteDelivery = (aba.ViewModel as TotalizacaoViewModel)?.OpcoesPagamento?.ItemSelecionado is Cartao ? true : false;

            var especiespagamento = EspeciePagamentoProjection.ProjectedAsCollectionDto(ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados);

            List<PagamentoRecebimentoDto> parcelasRecebimento = new List<PagamentoRecebimentoDto>();
            // Uses species code 7 when a card was chosen and code 1 otherwise; if the order has no
            // accounts, Conta is left null.
            var recebimento = new RecebimentoDto()
            {
                Conta = (Conta)movimentacaoDto.Contas.FirstOrDefault(),
                EspeciePagamento = parcelasDiferenteDelivery ? especiespagamento.FirstOrDefault(x => x.Codigo == 7) : especiespagamento.FirstOrDefault(x => x.Codigo == 1), //1 - Dinheiro
                Ordem = 1,
                Valor = movimentacaoDto.Total,
                DataVencimento = DateTime.Today,
                Descricao = "Gerado pelo sistema.",
                PlanoConta = movimentacaoDto.PlanoContaPadrao,
                CentroCusto = movimentacaoDto.CentroCustoPadrao,
            };
            // Interest and fine percentages come from the financial configuration rather than from
            // the order.
            recebimento.ToDo<RecebimentoDto>(recebimentoDto =>
            {
                recebimentoDto.Juro = ModelDadosSistema.ConfiguracaoDto.Financeiro.PercentualJuro.Valor;
                recebimentoDto.Multa = ModelDadosSistema.ConfiguracaoDto.Financeiro.PercentualMulta.Valor;
            });
            parcelasRecebimento.Add(recebimento);
            // Replaces any payment entries the order already had.
            movimentacaoDto.PagamentosRecebimentos = parcelasRecebimento;
        }

        #endregion

        #region CancelarMovimentacao

        /// <summary>
        /// Cancel is enabled only when the order form's dto is of exactly type MovimentacaoDto, not
        /// a derived type.
        /// </summary>
        private bool PodeCancelarMovimentacao()
        {
            return ListaFormularios != null
                   && ListaFormularios.ItemSelecionado.Is<AtendimentoFormulario>()
                   && ((PedidosFormulario)((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Formulario).MovimentacaoDto.IsExactlyObject<MovimentacaoDto>();
        }

        /// <summary>
        /// Only resets the order form; nothing is sent to the service.
        /// </summary>
        private void CancelarMovimentacao()
        {
            ((PedidosFormulario)((AtendimentoFormulario)ListaFormularios.ItemSelecionado).Formulario).ReiniciarFormulario();
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            // Disposes every hosted form before the base class disposes itself.
            foreach (var formulario in ListaFormularios.Itens)
                formulario.Dispose();

            base.Dispose();
        }
        #endregion
    }
}
