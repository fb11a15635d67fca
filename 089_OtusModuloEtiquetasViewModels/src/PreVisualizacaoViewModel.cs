/*
 * Builds label sheets from the configured page, label and field layout and either shows them on
 * screen, prints them, or turns the product rows into a DAV sale. PreVisualizar and Imprimir both
 * go through ObterBandaDetalhe, which lays the label fields out in a multi-column detail band, and
 * GerarRelatorio, which wraps that band in a report bound to _data. Only the preview adds the
 * label border rectangle. Imprimir and GerarDav may replace _data with the rows passed in, so
 * later previews and prints use those rows. GerarDav checks each product's stock through
 * CriarItemDto, then has the service create the items and the movement.
 */
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.Shape;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class PreVisualizacaoViewModel : ViewModelDtoBase<PreVisualizacao>
    {
        /// <summary>
        /// Rows bound to every report, one label per row; not readonly because Imprimir and
        /// GerarDav overwrite it with a non-empty argument.
        /// </summary>
        private IEnumerable<IDado> _data;
        private readonly IWService _service;

        public PreVisualizacaoViewModel(PreVisualizacao preVisualizacao, IEnumerable<IDado> data) : base(preVisualizacao)
        {
            _data = data;
            _service = DadosSistema.GetService();
        }

        public XtraReportPreviewModel EtiquetaPreview
        {
            get { return GetProperty(() => EtiquetaPreview); }
            set { SetProperty(() => EtiquetaPreview, value); }
        }

        public void PreVisualizar()
        {
            // Border is added before the band goes into the report, so each previewed label shows
            // its outline; printed labels get no border.
            EtiquetaPreview = new XtraReportPreviewModel(GerarRelatorio(AdicionarBordaLimite(ObterBandaDetalhe())));
        }

        /// <summary>
        /// Page size and margins come from Dto.Pagina through Polegada; page breaks fall before the
        /// detail band, and the margin warning is turned off for these custom sizes.
        /// </summary>
        private XtraReport GerarRelatorio(Band bandaDetalhe)
        {
            var relatorio = new XtraReport()
                            {
                                DataSource = _data,
                                PaperKind = PaperKind.Custom,
                                PageWidth = new Polegada(Dto.Pagina.Largura).ToInt(),
                                PageHeight = new Polegada(Dto.Pagina.Altura).ToInt(),
                                PageBreak = PageBreak.BeforeBand,
                                ShowPrintMarginsWarning = false,
                                Margins =
                                {
                                    Bottom = new Polegada(Dto.Pagina.MargemInferior).ToInt(),
                                    Top = new Polegada(Dto.Pagina.MargemSuperior).ToInt(),
                                    Left = new Polegada(Dto.Pagina.MargemEsquerda).ToInt(),
                                    Right = new Polegada(Dto.Pagina.MargemDireita).ToInt()
                                }
                            };

            // Default bands are cleared so the single detail band is the whole layout;
            // CreateDocument then renders it with the current _data.
            relatorio.Bands.Clear();
            relatorio.Bands.Add(bandaDetalhe);
            relatorio.CreateDocument();
            return relatorio;
        }

        private DetailBand AdicionarBordaLimite(DetailBand bandaDetalhe)
        {
            // Rectangle sized to one label, drawn on all sides, marks the label edges in the
            // preview.
            bandaDetalhe.Controls.Add(new XRShape
                                      {
                                          Shape = new ShapeRectangle(),
                                          Width =  new Polegada(Dto.Etiqueta.Largura).ToInt(),
                                          Height =  new Polegada(Dto.Etiqueta.Altura).ToInt(),
                                          Stretch = true,
                                          Borders = BorderSide.All
                                      });
            return bandaDetalhe;
        }

        private DetailBand ObterBandaDetalhe()
        {
            // Each label is one column cell: with Colunas = 3, rows 1, 2 and 3 fill the first line
            // left to right and row 4 starts the next line.
            var bandaDetalhe = new DetailBand
                               {
                                   MultiColumn =
                                   {
                                       Mode = MultiColumnMode.UseColumnCount,
                                       ColumnCount = Dto.Pagina.Colunas,
                                       ColumnWidth = new Polegada(Dto.Etiqueta.Largura).ToInt(),
                                       Layout = ColumnLayout.AcrossThenDown
                                   },
                                   Height = new Polegada(Dto.Etiqueta.Altura).ToInt(),
                               };

            // Each list entry contributes the control of its selected field, added in list order.
            foreach (var control in Dto.Campo.ListaDetalheViewModel.Itens.Select(x => x.Dto.CamposComboBox.ItemSelecionado as CampoBaseViewModel))
            {
                bandaDetalhe.Controls.Add(control.ObterXrControl());
            }

            // The single form field is optional and is added after the list fields only when it is
            // set.
            if (!Dto.Campo.FichaDetalheViewModel.IsNull())
            {
                bandaDetalhe.Controls.Add(Dto.Campo.FichaDetalheViewModel.Dto.CamposComboBox.ItemSelecionado.ObterXrControl());
            }

            return bandaDetalhe;
        }

        public void Imprimir(IEnumerable<IDado> dados = null)
        {
            // A null or empty argument keeps the rows already held.
            if (dados != null && dados.Any())
            {
                _data = dados;
            }
            var report = GerarRelatorio(ObterBandaDetalhe());

            // A configured label printer other than the name "Nenhuma" prints directly; otherwise
            // the print preview dialog opens over the main window.
            if (DadosSistema.ImpressoraNaoFiscalEtiqueta.IsNotNull() && DadosSistema.ImpressoraNaoFiscalEtiqueta != "Nenhuma")
            {
                report.PrinterName = DadosSistema.ImpressoraNaoFiscalEtiqueta;
                // Document is generated again after PrinterName is set, before Print.
                report.CreateDocument();
                report.Print();
            }
            else
            {
                PrintHelper.ShowPrintPreviewDialog(System.Windows.Application.Current.MainWindow, report);
            }
        }


        /// <summary>
        /// Returns the created DAV number, or 0 when any item comes back as ItemDtoNull, either
        /// before or after the service creates it.
        /// </summary>
        public async Task<long> GerarDav(IEnumerable<IDado> dados = null)
        {
            if (dados != null && dados.Any())
            {
                _data = dados;
            }
            
            RecebimentoDto recebimento = new RecebimentoDto();
            // Only DadoProduto rows become items; other row types are ignored.
            var itensDto = CriarItemDto(_data.OfType<DadoProduto>());
            if (itensDto.Any(item => item is ItemDtoNull))
            {
                return 0;
            }

            // One CriarItemMovimentacao call per item, all awaited together; the result array
            // keeps the input order.
            var itemDtoAtualizado = await Task.WhenAll(itensDto.Select(dto => _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(dto))));
            if (itemDtoAtualizado.Any(item => item is ItemDtoNull))
            {
                return 0;
            }
            // The new empty RecebimentoDto goes with the updated items to the service.
            var movimentacao = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service => service.GerarDav(itemDtoAtualizado, recebimento));

            DialogoFactory.MostrarDialogoConfirma(string.Format("DAV número {0} foi criado com sucesso!", movimentacao.Numero));

            return movimentacao.Numero;
        }

        private string MessagemQuantidadeSaldoNegativa(ProdutoServicoEmpresaDto produtoEmpresaDto)
        {
            return string.Format("{0} atingiu quantidade saldo negativa! ", produtoEmpresaDto.ProdutoServico.Descricao) + string.Format("Porém, a quantidade em estoque é de {0}. ", produtoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade) + "Continuar?";
        }

        /// <summary>
        /// Makes one ItemDto per product reference, sold by the logged company to the consumer
        /// client; products that fail the stock rules are left out and listed together in one
        /// message at the end.
        /// </summary>
        private IEnumerable<ItemDto> CriarItemDto(IEnumerable<DadoProduto> itens)
        {
            PessoaDto empresa = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            PessoaDto cliente = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.IdClienteConsumidor));

            // All product records are fetched in one call using every row's reference, repeats
            // included.
            IEnumerable<ProdutoServicoEmpresaDto> produtos = 
                _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(x => x.ObterProdutoServicoEmpresaPorId(itens.Select(t => t.ProdutoServicoEmpresaReferencia).ToArray()));

            List<ItemDto> listaItemDto = new List<ItemDto>();
            List<string> listaErro = new List<string>();
            foreach (var itemProduto in itens.GroupBy(x => x.ProdutoServicoEmpresaReferencia))
            {
                var produto = produtos.FirstOrDefault(t => t.Id.Equals(itemProduto.FirstOrDefault().ProdutoServicoEmpresaReferencia));
                // Total requested quantity for this reference, summed over all its rows without
                // truncation.
                var quantidadeTotalMovimentacao = itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(itemProduto.FirstOrDefault().ProdutoServicoEmpresaReferencia)).Sum(x => x.SomaQuantidadeDav);
                // Stock checks below apply only when negative stock is not allowed for outgoing
                // movements.
                if (!DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(TipoMovimentacao.Saida))
                {
                    if (produto.ProdutoEmpresa.Estoque.Quantidade < 0)
                    {
                        listaErro.Add(String.Format("{0} atingiu estoque negativo, não será adicionado!", produto.ProdutoServico.Descricao));
                        continue;
                    } //estoque negativo
                    // Both sides subtract the same total, so the test compares QuantidadeSaldo
                    // with Quantidade: with Quantidade 10, QuantidadeSaldo 8 and total 3, 5 <= 7
                    // asks the user.
                    if (produto.ProdutoEmpresa.Estoque.QuantidadeSaldo - quantidadeTotalMovimentacao <= produto.ProdutoEmpresa.Estoque.Quantidade - quantidadeTotalMovimentacao)
                    {
                        var retorno = DialogoFactory.MostrarDialogoSimNao(MessagemQuantidadeSaldoNegativa(produto));
                        // The item is skipped unless the user answers Yes and then the
                        // authorization check returns a value; the check is not made after a No.
                        if (!retorno.Equals(System.Windows.MessageBoxResult.Yes) || PermitirVenderEstoqueSaldoNegativo().IsNull())
                        {
                            continue;
                        }
                    } // permissao de autorizacao
                }

                // A non-zero minimum rejects the item when stock after the sale reaches it:
                // Quantidade 10, total 4, minimum 6 gives 6 <= 6, so an error is listed.
                if (produto.ProdutoEmpresa.Estoque.QuantidadeMinima != 0 && produto.ProdutoEmpresa.Estoque.Quantidade - quantidadeTotalMovimentacao <= produto.ProdutoEmpresa.Estoque.QuantidadeMinima)
                {
                    listaErro.Add(string.Format("{0} atingiu quantidade mínima em estoque.", produto.ProdutoServico.Descricao));
                }

                else
                {
                    // Each quantity is truncated to 4 decimals before summing, matching
                    // CasasDecimaisQuantidade = 4; the product's current sale price is used as the
                    // unit price.
                    listaItemDto.Add(new ItemDto()
                    {
                        ProdutoServicoEmpresaReferencia = itemProduto.FirstOrDefault().ProdutoServicoEmpresaReferencia,
                        QuantidadeInformada = itemProduto.Sum(x => x.SomaQuantidadeDav.TruncarValor(4)),
                        Quantidade = itemProduto.Sum(x => x.SomaQuantidadeDav.TruncarValor(4)),
                        CasasDecimaisQuantidade = 4,
                        Estoque = new EstoqueDto
                        {
                            Id = produto.ProdutoEmpresa.Estoque.Id,
                            Quantidade = itemProduto.Sum(x => x.SomaQuantidadeDav.TruncarValor(4)),
                            
                        },
                        PessoaMovimentacao = cliente,
                        EmpresaMovimentacao = empresa,
                        PrecoUnitarioInformado = produto.Preco.PrecoVendaVigente,
                        TipoMovimentacao = TipoMovimentacao.Saida,
                        CalculadoPeloSistema = true,
                        DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                        Numero = 2
                    });
                }
            }

            if (listaErro.Any())
            {
                DialogoFactory.MostrarDialogoConfirma(string.Format("Os seguintes itens não foram importados: {0}", string.Join("\n", listaErro)));
            }

            return listaItemDto;
        }

        /// <summary>
        /// Asks the authentication service whether the user may sell below the balance quantity; a
        /// null result means no authorization.
        /// </summary>
        protected AutorizacaoDto PermitirVenderEstoqueSaldoNegativo()
        {
            return DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderEstoqueSaldoNegativo>();
        }

        public override void ProjectedAsViewModel() { }

        public override bool Valido => true;

        public override void Dispose()
        {
            // The preview DTO may be null, so it is disposed only when present, before the base
            // disposal.
            Dto?.Dispose();
            base.Dispose();
        }
    }
}
