/*
 * Builds order printouts and either sends them to a non-fiscal printer or returns the report
 * object to the caller. Both constructors set up an EntregaDeliveryDto snapshot of the order. The
 * first builds it from a MovimentacaoDto and keeps that movement. The second receives the snapshot
 * ready-made and leaves the movement null until a DAV is fetched by the snapshot's Numero.
 * ImprimirPedido and RetornarImpressoPedido pick the layout from the company's line of business
 * and the 40-column setting: either a compact delivery report sized to the paper roll, or a full
 * pedido/DAV report built from the movement. After printing, a history entry may be recorded
 * through the DAV module service.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Otus.Infraestrutura.Reports.Dav;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Classe de Impressao Pedido
    /// </summary>
    public class ImpressaoPedidoService
    {
        private readonly IWService _service;
        /// <summary>
        /// Not readonly because the print methods fill it from the server when it is still null.
        /// </summary>
        private MovimentacaoDto _movimentacaoDto;
        private readonly decimal _totalFrete;
        private readonly ISessao _sessao;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly bool _usa40Colunas;
        private readonly EntregaDeliveryDto _entregaDeliveryDto;

        /// <summary>
        /// Contrutor
        /// </summary>
        public ImpressaoPedidoService(IWService service, MovimentacaoDto movimentacaoDto, decimal totalFrete, ISessao sessao, IImpressoraNaoFiscalService impressoraNaoFiscalService)
        {
            _service = service;
            _movimentacaoDto = movimentacaoDto;
            // Total is stored without freight, so a movement with Total 110 and TotalFrete 10
            // gives 100 here, while TotalFrete carries the 10 separately.
            _entregaDeliveryDto = new EntregaDeliveryDto
            {
                Nome = movimentacaoDto.Pessoa.Nome,
                Telefone = movimentacaoDto.Pessoa.TelefonePrincipal.Numero,
                Endereco = movimentacaoDto.Pessoa.EnderecoPrincipal,
                Numero = movimentacaoDto.Numero,
                Observacao = movimentacaoDto.Observacao,
                DataHoraEmissao = movimentacaoDto.DataHoraEmissao,
                DataHoraEntrega = movimentacaoDto.DataHoraEntrega,
                DataHoraSaida = movimentacaoDto.DataHoraEntradaSaida,
                Entregador = movimentacaoDto.Entregador,
                MesaContaReferencia = movimentacaoDto.MesaContaReferencia,
                Prioridade = movimentacaoDto.Prioridade,
                SituacaoEntrega = movimentacaoDto.SituacaoEntrega,
                Total = movimentacaoDto.Total - movimentacaoDto.TotalFrete,
                TotalDesconto = movimentacaoDto.TotalDescontoAplicado,
                TotalOutrasDespesas = movimentacaoDto.TotalOutrasDespesas,
                TotalAdicionais = movimentacaoDto.TotalAdicionais,
                TotalFrete = movimentacaoDto.TotalFrete,
                VendedorResponsavel = movimentacaoDto.VendedorResponsavel,
                ValorParaCalculoTroco = movimentacaoDto.ValorParaCalculoTroco,
                DescricaoTipoPagamentoDelivery = movimentacaoDto.DescricaoTipoPagamentoDelivery.ToStringEmptyWhenNull(),
                ItensDelivery = new List<ItemEntregaDeliveryDto>()
            };

            // The cast is valid because ItensDelivery was just created as a List above. Every item
            // is copied in order, including cancelled ones, which keep their Cancelado flag.
            foreach (var item in movimentacaoDto.Itens)
            {
                ((List<ItemEntregaDeliveryDto>)_entregaDeliveryDto.ItensDelivery).Add(new ItemEntregaDeliveryDto
                {
                    Observacao = item.ObservacaoDigitada,
                    Total = item.Total,
                    TotalDescontoItem = item.DescontoDigitado,
                    TotalOutrasDespesasItem = item.OutrasDespesasDigitado,
                    Preco = item.PrecoUnitario,
                    Descricao = item.ProdutoServico.Descricao,
                    Quantidade = item.Quantidade,
                    CodigoInterno = item.ProdutoServico.CodigoInterno,
                    Cancelado = item.Cancelado
                });
            }
            _totalFrete = totalFrete;
            _sessao = sessao;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            // The 40-column choice is read once here, so later configuration changes do not affect
            // this instance.
            _usa40Colunas = DadosSistema.ConfiguracaoDto.Saida.UsarImpresso40ColunasDelivery.Valor;
        }

        /// <summary>
        /// Contrutor
        /// </summary>
        public ImpressaoPedidoService(IWService service, EntregaDeliveryDto entregaDeliveryDto, decimal totalFrete, ISessao sessao, IImpressoraNaoFiscalService impressoraNaoFiscalService)
        {
            _service = service;
            _entregaDeliveryDto = entregaDeliveryDto;
            _totalFrete = totalFrete;
            _sessao = sessao;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            // This constructor never assigns _movimentacaoDto, so the field is still null at this
            // point. The print methods fetch the movement by the delivery number when the full
            // layout needs it.
            _usa40Colunas = DadosSistema.ConfiguracaoDto.Saida.UsarImpresso40ColunasDelivery.Valor || _movimentacaoDto.IsNull();

        }

        /// <summary>
        /// Imprimir Pedido
        /// </summary>
        public async void ImprimirPedido()
        {
            // Retail and wholesale companies print without checking PodeImprimirDavNaRetaguarda.
            // Every other line of business returns early below when back-office printing is not
            // allowed.
            if (_sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo == RamoDeAtividade.Varejo ||
                        _sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo == RamoDeAtividade.Atacado)
            {
                if (_usa40Colunas)
                {
                    IRelatorio relatorio = Imprimir40Colunas(_entregaDeliveryDto);
				    _impressoraNaoFiscalService.Imprimir(relatorio);
                }
                else
                {
                    // The fetched DAV is kept in the field so the history step at the end can use
                    // it. A missing DAV throws from ObterDavPorNumeroEntregaAsync, and that
                    // exception is not caught in this method.
                    _movimentacaoDto = _movimentacaoDto ?? await ObterDavPorNumeroEntregaAsync();

				    var impressoPedido = new ImpressoPedido
                    {
                        Parametros = new Parametros
                        {
                            ListaDeParametros = null,
                            Objeto = _movimentacaoDto
                        }
                    };
                    _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(impressoPedido);
                }
            }
            else
            {
                if (!DadosSistema.PodeImprimirDavNaRetaguarda)
                    return;

                if (_usa40Colunas)
                {
                    IRelatorio relatorio = Imprimir40Colunas(_entregaDeliveryDto);
                    _impressoraNaoFiscalService.Imprimir(relatorio);
                }
                else
                {
                    // The private overload is not awaited and loads the DAV into its own
                    // parameter, not into the field. So when the field was null here, the history
                    // step below is skipped.
                    ImprimirPedido(_movimentacaoDto);
                }
            }
            // This is a live check only on the retail/wholesale path, since the other branch has
            // already returned when the flag is false.
            if (!DadosSistema.PodeImprimirDavNaRetaguarda)
                return;

            // Delivery movements get no history entry. Neither does a 40-column print whose
            // movement was never loaded.
            if (_movimentacaoDto != null && _movimentacaoDto.Tipo != TipoMovimentacao.Delivery)
                await AdicionarHistoricoImpressoAsync(_movimentacaoDto);
        }

        /// <summary>
        /// Retorna Impresso Pedido
        /// </summary>
        public async Task<IRelatorio> RetornarImpressoPedido()
        {
            // Same branching as ImprimirPedido, but it returns the report instead of printing,
            // with no permission check and no history entry. Outside retail and wholesale, the
            // full layout is a DAV or sales-order report rather than ImpressoPedido.
            if (_sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo == RamoDeAtividade.Varejo ||
                 _sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo == RamoDeAtividade.Atacado)
            {
                if (_usa40Colunas)
                {
                    return Imprimir40Colunas(_entregaDeliveryDto);
                }
                else
                {
                    _movimentacaoDto = _movimentacaoDto ?? await ObterDavPorNumeroEntregaAsync();

				    return new ImpressoPedido
                    {
                        Parametros = new Parametros
                        {
                            ListaDeParametros = null,
                            Objeto = _movimentacaoDto
                        }
                    };
                }
            }
            else
            {
                if (_usa40Colunas)
                {
                    return Imprimir40Colunas(_entregaDeliveryDto);
                }
                else
                {
                    _movimentacaoDto = _movimentacaoDto ?? await ObterDavPorNumeroEntregaAsync();
				    return ObterImpressoDav(_movimentacaoDto);
                }
            }
        }

        private async Task<MovimentacaoDto> ObterDavPorNumeroEntregaAsync()
        {
            // Asks the delivery module over the service channel for the DAV matching the
            // snapshot's Numero.
            var result = await _service.Canal<IDeliveryModuleService, Task<MovimentacaoDto>>(
                                        service => service.ObterDavPorNumeroEntrega(_entregaDeliveryDto.Numero));

            // The service reports "not found" as a MovimentacaoDtoNull instance. Turning it into
            // an exception keeps callers from building a report with no order behind it.
            if (result.Is<MovimentacaoDtoNull>())
                throw new Exception("Ocorreu um erro ao imprimir o pedido. DAV não localizado.");

            return result;
        }

        private async void ImprimirPedido(MovimentacaoDto movimentacaoEfetivada)
        {
            try
            {
                // Errors from the lookup or from building the report are shown to the user in a
                // dialog instead of propagating.
                movimentacaoEfetivada = movimentacaoEfetivada ?? await ObterDavPorNumeroEntregaAsync();

                var impressoDav = ObterImpressoDav(movimentacaoEfetivada);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(impressoDav);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        private Relatorio ObterImpressoDav(MovimentacaoDto movimentacaoEfetivada)
        {
            // The IsPafEcf setting selects the DAV report; otherwise a sales-order report is built
            // from the same movement.
            if (DadosSistema.IsPafEcf)
                return new RelatorioDav(movimentacaoEfetivada);
            else
                return new RelatorioPedidoVenda(movimentacaoEfetivada);
        }

        private async Task AdicionarHistoricoImpressoAsync(MovimentacaoDto movimentacaoEfetivada)
        {
            // The entry copies the movement's current situation, so recording the print leaves its
            // status unchanged.
            var dtoHistorico = ObterDtoHistoricoImpresso(movimentacaoEfetivada);
            await _service.Canal<IDocumentoAuxiliarVendaModuleService, Task>
	            (service => service.AdicionarHistoricoSemAlterarSituacaoAsync(dtoHistorico));
        }

        private HistoricoDto ObterDtoHistoricoImpresso(MovimentacaoDto movimentacaoEfetivada)
        {
            // DataHora is the local time at which the entry is built, just after printing was
            // requested, not a time taken from the server.
            return new HistoricoDto()
            {
                SituacaoMovimentacao = movimentacaoEfetivada.Situacao,
                Observacao = "Impresso gerado com sucesso",
                DataHora = DateTime.Now,
                MovimentacaoReferencia = movimentacaoEfetivada.Id
            };
        }

        /// <summary>
        /// Only builds the report object; the caller sends it to the printer or returns it.
        /// </summary>
        private IRelatorio Imprimir40Colunas(EntregaDeliveryDto entregaDeliveryDto)
        {
            IRelatorio relatorio;
            try
            {
                // The loader stays visible only while the report is constructed. The finally block
                // hides it even if a report constructor throws.
                LoaderProcessoService.MostrarLoader("Imprimindo...");
				// Any roll size other than 56 mm uses the 79/80 mm layout. Both layouts receive
				// the same margin, the freight total passed to the constructor, the item-summary
				// flag and the RollPaper setting.
				if (DadosSistema.TamanhoBobina != TamanhoBobina._56Mm)
                    relatorio = new RelatorioDelivery79Mm80Mm(entregaDeliveryDto,
						DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
						_totalFrete,
						DadosSistema.ImprimirItemResumidoEm40Colunas,
						DadosSistema.RollPaper);
				else
                    relatorio = new RelatorioDelivery56Mm57Mm58Mm(entregaDeliveryDto,
						DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
						_totalFrete,
						DadosSistema.ImprimirItemResumidoEm40Colunas,
						DadosSistema.RollPaper);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
            return relatorio;
        }
    }
}
