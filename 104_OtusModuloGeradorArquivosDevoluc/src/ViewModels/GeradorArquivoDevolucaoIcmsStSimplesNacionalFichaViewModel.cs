/*
 * Lists purchased items whose ICMS-ST may be returned, trims them to current stock, and exports
 * them through the file service. On navigation the form is built once. GerarArquivoDevolucaoIcmsSt
 * asks the inventory service for stock at the chosen date. RetornoGerarArquivoDevolucaoIcmsSt then
 * fetches purchases up to that date for the chosen NCMs, attaches each product's inventory
 * quantity and cuts each product's purchases, newest first, down to that quantity. The result goes
 * into a freshly built items tab and into _resultado, which enables export. Export runs as a
 * queued process that reads the items back from the tab, writes them into the Fiscal folder under
 * the application directory and then offers to open that folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.Services;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.ViewModels
{
    public partial class GeradorArquivoDevolucaoIcmsStSimplesNacionalFichaViewModel : FichaBase<GeradorArquivoDevolucaoIcmsStSimplesNacionalDto, InformacaoGeradorDevolucaoIcmsStSimplesNacionalViewModel>
    {
        #region Campos
        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;
        private GeradorArquivoDevolucaoIcmsStSimplesNacionalDto _geradorArquivoDto;
        /// <summary>
        /// Starts as an empty sequence so PodeExportar returns false until a generation has filled
        /// it; RetornoGerarArquivoDevolucaoIcmsSt and ObterItensOrdenados both replace it.
        /// </summary>
        private IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto> _resultado = Enumerable.Empty<DevolucaoIcmsStSimplesNacionalItemDtoNull>();
        /// <summary>
        /// Starts as a null-object instance rather than null; GerarArquivoDevolucaoIcmsSt
        /// overwrites it and RetornoGerarArquivoDevolucaoIcmsSt reads its Itens.
        /// </summary>
        private InventarioDto _inventario = new InventarioDtoNull();
        #endregion

        #region Construtor
        public GeradorArquivoDevolucaoIcmsStSimplesNacionalFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService)
            : base(string.Empty)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;
            // ExecutarCommand can run only while the form is valid, and ExportarCommand only while
            // _resultado has items.
            ExecutarCommand = new DelegateCommand(Executar, PodeExecutar);
            ExportarCommand = new DelegateCommand(Exportar, PodeExportar);
        }

        private bool PodeExecutar()
        {
            return Formulario != null && Formulario.Valido;
        }

        private void GerarArquivoDevolucaoIcmsSt()
        {
            // Inventory is taken at the chosen date with sales valuation, zero or negative stock,
            // every taxation type and inactive products included.
            var geradorArquivoParametros = new GeradorArquivoInventarioDto()
            {
                Data = _geradorArquivoDto.Data,
                ValorEscriturar = ValorEscriturarInventario.Vendas,
                GerarEstoqueZeradoOuNegativo = true,
                TiposTributacao = TiposTributacaoInventario.Todos,
                MostrarSomenteProdutosAtivos = false,
            };
            _service.Canal<IGeradorArquivoInventarioModuleService, InventarioDto>(service =>
            {
                // Blocks on .Result until the service answers and keeps the inventory in
                // _inventario, where RetornoGerarArquivoDevolucaoIcmsSt reads it afterwards.
                return _inventario = service.ObterArquivoAsync(geradorArquivoParametros, false).Result;
            });

        }

        /// <summary>
        /// An Exception passed in as the process outcome is shown to the user as a message.
        /// </summary>
        private void RetornoGerarArquivoDevolucaoIcmsSt(object obj)
        {
            if (obj is Exception er)
            {
                DialogoFactory.MostrarDialogoConfirma(er.Message);
            }

            // With no inventory lines there is nothing to match purchases against, so it stops
            // before querying purchases.
            if (!_inventario.Itens.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum produto foi encontrado.");
                return;
            }

            // Fetches every purchase from DateTime.MinValue up to the chosen date for the chosen
            // NCMs, blocking on the returned task.
            var lista = _service.Canal<IMovimentacaoEntradaRelatorioModuleService, Task<IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto>>>(service =>
                service.ProdutosCompradosPorNcms(DateTime.MinValue, _geradorArquivoDto.Data, _geradorArquivoDto.Ncms)).Result;


            foreach (var compra in lista)
            {
                // Inventory lines are matched by product reference. A product without a line gets
                // quantity 0 and an empty description, and AgruparEFiltrar then keeps none of its
                // purchases.
                compra.QuantidadeInventario = _inventario.Itens.FirstOrDefault(x => x.ProdutoEmpresaReferencia.Equals(compra.ProdutoServicoEmpresaReferencia))?.Quantidade ?? 0;
                compra.DescricaoItemInventario = _inventario.Itens.FirstOrDefault(x => x.ProdutoEmpresaReferencia.Equals(compra.ProdutoServicoEmpresaReferencia))?.Descricao ?? string.Empty;
            }
            // Sorted by product reference and, within one product, newest emission date first.
            var novos = new ObservableCollection<DevolucaoIcmsStSimplesNacionalItemDto>(AgruparEFiltrar(lista).OrderBy(a => a.ProdutoServicoEmpresaReferencia).ThenByDescending(x => x.DataEmissao));
            // Any earlier items tab is removed before the new one is added, so repeated runs leave
            // a single items tab. The new tab is then focused.
            FormularioDevolucaoIcmsStSimplesNacional.RemoverAba(FormularioDevolucaoIcmsStSimplesNacional.Abas.FirstOrDefault(x => x is ItensGeradorDevolucaoIcmsStSimplesNacionalAbaViewModel));
            FormularioDevolucaoIcmsStSimplesNacional.AdicionarProjetarAbas(new ItensGeradorDevolucaoIcmsStSimplesNacionalAbaViewModel(new ItensGeradorDevolucaoIcmsStSimplesNacionalViewModel(novos)));
            FormularioDevolucaoIcmsStSimplesNacional.PosicionarNaUltimaAba();

            // Storing the list here makes PodeExportar true whenever the list is not empty.
            _resultado = novos;
        }

        // Função para agrupar e filtrar com base no ProdutoServicoEmpresaReferencia
        public static List<DevolucaoIcmsStSimplesNacionalItemDto> AgruparEFiltrar(IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto> lista)
        {
            // Agrupar por ProdutoServicoEmpresaReferencia
            var grupos = lista.GroupBy(item => item.ProdutoServicoEmpresaReferencia)
                .Select(grupo => grupo.OrderByDescending(item => item.DataEmissao).ToList()).ToList();

            // For each product, purchases are walked newest first and kept until their quantities
            // reach the inventory quantity. The purchase that would pass it is cut to the
            // remainder, with its ICMS-ST scaled in proportion. Example: with inventory 10 and
            // purchases of 4, 5 and 3, the 4 and the 5 are kept (total 9). Then 1 of the 3 is
            // kept, carrying one third of that purchase's ICMS-ST.
            var listaFiltrada = new List<DevolucaoIcmsStSimplesNacionalItemDto>();

            foreach (var grupo in grupos)
            {
                var quantidadeOriginal = 0m;
                // Every item in a group shares one product reference, so the first item's
                // inventory quantity holds for the whole group.
                var quantidadeAlvo = grupo.FirstOrDefault()?.QuantidadeInventario ?? 0;

                foreach (var item in grupo)
                {
                    if (quantidadeOriginal + item.Quantidade > quantidadeAlvo)
                    {
                        var quantidadeSoma = quantidadeAlvo - quantidadeOriginal;
                        // A zero or negative remainder, as with inventory of 0 or below, adds
                        // nothing more for this product. Past this check the remainder is positive
                        // and smaller than item.Quantidade, so the division below never divides by
                        // zero.
                        if (quantidadeSoma <= 0)
                            break;

                        // Calcular o percentual usado da quantidade original
                        var novoItem = new DevolucaoIcmsStSimplesNacionalItemDto
                        {
                            Cnpj = item.Cnpj,
                            RazaoSocial = item.RazaoSocial,
                            ChaveAcesso = item.ChaveAcesso,
                            DataEmissao = item.DataEmissao,
                            Numero = item.Numero,
                            NumeroItem = item.NumeroItem,
                            DescricaoItem = item.DescricaoItem,
                            Ncm = item.Ncm,
                            Quantidade = quantidadeSoma,
                            IcmsStTotal = item.IcmsStTotal * (quantidadeSoma / item.Quantidade),
                            QuantidadeInventario = item.QuantidadeInventario,
                            DescricaoItemInventario = item.DescricaoItemInventario,
                            Custo = item.Custo,
                            ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia
                        };

                        listaFiltrada.Add(novoItem);
                        // The cut item reaches the target exactly, so older purchases of this
                        // product are skipped.
                        break;
                    }
                    else
                    {
                        // Se não ultrapassar, adicionamos o item diretamente
                        listaFiltrada.Add(item);
                        quantidadeOriginal += item.Quantidade;
                    }
                }
            }

            return listaFiltrada;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Yields null when Formulario is null or is of another form type.
        /// </summary>
        public GeradorArquivoDevolucaoIcmsStSimplesNacionalFormulario FormularioDevolucaoIcmsStSimplesNacional => Formulario as GeradorArquivoDevolucaoIcmsStSimplesNacionalFormulario;

        /// <summary>
        /// Reads the items back from the items tab's view model, so export writes the list as the
        /// tab currently holds it.
        /// </summary>
        private void ObterItensOrdenados()
        {
            // Acessar a aba e seu ViewModel com segurança
            var abaViewModel = (FormularioDevolucaoIcmsStSimplesNacional?.Abas
                .FirstOrDefault(a => a.ViewModel is ItensGeradorDevolucaoIcmsStSimplesNacionalViewModel))?.ViewModel;

            // Converte e armazena os itens
            _resultado = new List<DevolucaoIcmsStSimplesNacionalItemDto>(
                (abaViewModel as ItensGeradorDevolucaoIcmsStSimplesNacionalViewModel)?.Itens);
        }
        #endregion

        #region Exportar Arquivo
        private void Exportar()
        {
            // Queues GerarPlanilha as a process and hands its outcome to RetornoGerarArquivo.
            _executarProcessoService.AdicionarProcesso(GerarPlanilha, RetornoGerarArquivo);
        }

        private void GerarPlanilha()
        {
            ObterItensOrdenados();

            // The static file service is driven in sequence: Criar starts a new file, the path is
            // set, each item is added, and Salvar writes it.
            ArquivoDevolucaoIcmsStSimplesNacionalService.Criar();
            // This folder must match DiretorioArquivo, which is the folder the success dialog
            // opens.
            ArquivoDevolucaoIcmsStSimplesNacionalService.SetarCaminho(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal"));
            foreach (var item in _resultado)
            {
                ArquivoDevolucaoIcmsStSimplesNacionalService.Adicionar(item);
            }
            ArquivoDevolucaoIcmsStSimplesNacionalService.Salvar();
        }

        protected string DiretorioArquivo => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");

        private void RetornoGerarArquivo(object obj)
        {
            try
            {
                if (obj is Exception er)
                {
                    // Rethrowing sends a failed process into the same catch that reports errors
                    // from the dialog or from launching Explorer.
                    throw er;
                }

                var result = DialogoFactory.MostrarDialogoSimNao("Arquivo gerado com sucesso. Abrir o diretório?");
                if (result == MessageBoxResult.Yes)
                {
                    Process.Start("explorer.exe", DiretorioArquivo);
                }
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        private bool PodeExportar()
        {
            return _resultado.Any();
        }
        public ICommand ExportarCommand { get; set; }
        #endregion

        #region Executar 
        public ICommand ExecutarCommand { get; set; }
        #endregion
        /// <summary>
        /// Runs on navigation. The form is built only while Formulario is null, so returning to the
        /// view keeps the data already entered.
        /// </summary>
        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            try
            {
                if (!HelperObject.IsNull(Formulario))
                {
                    return;
                }

                var geradorArquivoParams = new GeradorArquivoDevolucaoIcmsStSimplesNacionalDto();
                // Starts from an empty parameters object, from which the information view model
                // builds the form.
                Formulario = new InformacaoGeradorDevolucaoIcmsStSimplesNacionalViewModel(geradorArquivoParams).CriarFormulario();
            }
            catch (Exception ex)
            {
                // A failure while building the form is shown together with its inner exception
                // message, and the view is closed.
                DialogoFactory.MostrarDialogoConfirma(ex.Message + Environment.NewLine + ex.InnerException?.Message);
                FecharView();
            }
        }

        public override void Dispose()
        {
            ExecutarCommand = null;
            base.Dispose();
        }
    }
}
