/*
 * View model for an inventory form. It builds the form from parameters fetched from a service,
 * runs an inventory query, and shows the result in an items tab. From there it prints a report or
 * exports a text file in one of two layouts. `_resultado` is the shared state: it starts as a null
 * object, `GerarInventario` replaces it, and `Imprimir` and `Exportar` first reload its `Itens`
 * from the items tab. Exports run through the process service, with `RetornoGerarArquivo`
 * receiving the outcome.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Inventario.AlterdataContabil;
using MelriRa.Infrastructure.Crosscutting.Inventario.ModeloP7;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosInventario.Reports;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.GeradorArquivosInventario.ViewModels
{
    public partial class GeradorArquivoInventarioFichaViewModel : FichaBase<GeradorArquivoInventarioDto, InformacaoGeradorInventarioViewModel>
    {
        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;
        private GeradorArquivoInventarioDto _geradorArquivoInventarioDto;
        /// <summary>
        /// Starts as the `InventarioDtoNull` null object, so `PodeImprimir` and `PodeExportar`
        /// return false until a query has replaced it.
        /// </summary>
        private InventarioDto _resultado = new InventarioDtoNull();

        /// <summary>
        /// Each command is paired with a can-execute predicate that decides whether it is enabled.
        /// </summary>
        public GeradorArquivoInventarioFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService) : base(string.Empty)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            ExportarCommand = new DelegateCommand(Exportar, PodeExportar);
            ExecutarCommand = new DelegateCommand(Executar, PodeExecutar);
        }

        public GeradorArquivoInventarioFormulario FormularioInventario
        {
            get { return Formulario as GeradorArquivoInventarioFormulario; }
        }

        protected string DiretorioArquivo
        {
            // Folder named Fiscal under the application base directory; both exporters write here,
            // and the success dialog opens this path.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal"); }
        }

        public ICommand ImprimirCommand { get; set; }

        public ICommand ExportarCommand { get; set; }

        public ICommand ExecutarCommand { get; set; }

        private InformacaoGeradorInventarioViewModel InformacaoPrimeiraAba
        {
            // Takes the first tab by position, relying on the form adding the information tab
            // first; `Imprimir` instead searches tabs by view model type.
            get { return FormularioInventario?.Abas.FirstOrDefault()?.ViewModel as InformacaoGeradorInventarioViewModel; }
        }

        private void Imprimir()
        {
            var formulario = Formulario as GeradorArquivoInventarioFormulario;
            var informacao = formulario?.Abas.FirstOrDefault(a => a.ViewModel is InformacaoGeradorInventarioViewModel)?.ViewModel as InformacaoGeradorInventarioViewModel;
            // If the information tab is not found, the portrait `RelatorioInventario` is used.
            var imprimirTipoItem = informacao?.ImprimirTipoItem ?? false;

            // Reloads `_resultado.Itens` from the items tab so the report follows the tab's
            // current list and order.
            ObterItensOrdenados();

            IRelatorio relatorio;
            if (imprimirTipoItem)
                relatorio = new RelatorioInventarioPaisagem { Parametros = new Parametros { Objeto = _resultado } };
            else
                relatorio = new RelatorioInventario { Parametros = new Parametros { Objeto = _resultado } };

            // Both report classes must define parameters named "Livro" and "Folha", or this
            // indexer lookup fails.
            HelperObject.To<XtraReport>(relatorio).Parameters["Livro"].Value = InformacaoPrimeiraAba?.NumeroLivro;
            HelperObject.To<XtraReport>(relatorio).Parameters["Folha"].Value = InformacaoPrimeiraAba?.NumeroFolha;

            PrintHelper.ShowPrintPreviewDialog(Application.Current.MainWindow, (IReport)relatorio.Processar());
        }

        private void ObterItensOrdenados()
        {
            var formulario = Formulario as GeradorArquivoInventarioFormulario;
            var itensViewModel = formulario?.Abas.FirstOrDefault(a => a.ViewModel is ItensGeradorInventarioViewModel)?.ViewModel as ItensGeradorInventarioViewModel;
            // Copies the tab's items into a new list. If the items tab is absent, the constructor
            // receives null and throws `ArgumentNullException`.
            _resultado.Itens = new List<InventarioItemDto>(itensViewModel?.Itens);
        }

        private bool PodeImprimir()
        {
            // Both checks are needed: the null object must be excluded before `Itens` is
            // inspected, and an empty list still disables printing.
            return HelperObject.IsNot<InventarioDtoNull>(_resultado) && _resultado.Itens.Any();
        }

        private void Exportar()
        {
            ObterItensOrdenados();

            // If no model is selected or it is neither case, the switch matches nothing and no
            // export is queued.
            var modelo = InformacaoPrimeiraAba?.Modelos.ItemSelecionado.Value;

            switch (modelo)
            {
                case Modelo.P7:
                    // The generator runs through the process service, and its outcome (an
                    // Exception on failure) goes to `RetornoGerarArquivo`.
                    _executarProcessoService.AdicionarProcesso(GerarTxtP7, RetornoGerarArquivo);
                    break;
                case Modelo.AlterdataContabil:
                    _executarProcessoService.AdicionarProcesso(GerarTxtAlterdataContabil, RetornoGerarArquivo);
                    break;
            }
        }

        private void GerarTxtP7()
        {
            var formulario = Formulario as GeradorArquivoInventarioFormulario;
            // Matches on the tab object's type, not its `ViewModel`; if the tab or selection is
            // missing, the fiscal classification falls back to its default value.
            var itensViewModel = formulario?.Abas.FirstOrDefault(aba => aba is ItensGeradorInventarioAbaViewModel)?.ViewModel as ItensGeradorInventarioViewModel;
            ClassificacaoFiscal classificacao = itensViewModel?.ClassificacoesFiscais.ItemSelecionado.Value ?? default(ClassificacaoFiscal);

            var arquivo = new ArquivoFactory<ArquivoP7>();
            arquivo.Arquivo.CaminhoDoArquivo = DiretorioArquivo;
            arquivo.Arquivo.DataInventario = _geradorArquivoInventarioDto.Data;

            var inventario = new ArquivoFactory<InventarioModeloP7>();
            inventario.Arquivo.DataInventario = _geradorArquivoInventarioDto.Data;
            inventario.Arquivo.RazaoSocial = _resultado.RazaoSocial;
            inventario.Arquivo.Ie = _resultado.Ie;
            inventario.Arquivo.Cnpj = _resultado.Cnpj;
            // Book and sheet numbers fall back to 0 when the information tab is not available.
            inventario.Arquivo.NumeroLivro = InformacaoPrimeiraAba?.NumeroLivro ?? 0;
            inventario.Arquivo.NumeroFolha = InformacaoPrimeiraAba?.NumeroFolha ?? 0;
            inventario.Arquivo.ClassificacaoFiscalInventario = classificacao;

            foreach (var item in _resultado.Itens)
            {
                inventario.Arquivo.AdicionarItem(ItensInventarioModeloP7.Criar
                    .ComCodigo(item.CodigoInterno)
                    .ComBarras(item.CodigoBarras)
                    .ComNcm(item.CodigoNCM)
                    .ComDescricao(item.Descricao)
                    .ComTipoItem(item.TipoItem)
                    .ComQuantidade(item.Quantidade)
                    .ComPrecoInventario(item.Preco)
                    .ComUnidadeMedida(item.UnidadeMedida)
                    .ComTotal(item.Total)
                    .ComAliquota(item.Aliquota)
                    .ComTributacao(item.Tributacao)
                    .ComClassificacaoFiscal(classificacao)
                    .Build());
            }

            var rodape = new ArquivoFactory<InventarioModeloP7Rodape>();
            // The footer total is the sum of item totals, e.g. items of 10.5 and 4.5 give 15.
            rodape.Arquivo.Total = _resultado.Itens.Sum(i => i.Total);
            inventario.Arquivo.Rodape = rodape.Arquivo;

            // The built inventory is attached to the file object, whose `Salvar` then writes it
            // under `DiretorioArquivo`.
            arquivo.Arquivo.InventarioModeloAlterdataContabil = inventario.Arquivo;
            arquivo.Arquivo.Salvar();
        }

        private void GerarTxtAlterdataContabil()
        {
            var arquivo = new ArquivoFactory<ArquivoAlterdataContabil>();
            arquivo.Arquivo.CaminhoDoArquivo = DiretorioArquivo;
            arquivo.Arquivo.DataInventario = _geradorArquivoInventarioDto.Data;

            var inventario = new ArquivoFactory<InventarioModeloAlterdataContabil>();
            // The full inventory date is passed to `AnoInventario`.
            inventario.Arquivo.AnoInventario = _geradorArquivoInventarioDto.Data;
            // The accountant system's company code falls back to 0 when the information tab is
            // missing.
            inventario.Arquivo.CodigoClienteNoSistemaDoContador = InformacaoPrimeiraAba?.CodigoEmpresaSistemaContabilidade ?? 0;

            foreach (var item in _resultado.Itens)
            {
                inventario.Arquivo.AdicionarItem(ItensInventarioModeloAlterdataContabilDefault.Criar
                    .ComCodigo(item.CodigoInterno)
                    .ComDescricao(item.Descricao)
                    .ComTipoItem(item.TipoItem)
                    .ComPrecoInventario(item.Preco)
                    .ComQuantidade(item.Quantidade)
                    .ComTotal(item.Total)
                    .ComTributacao(item.Tributacao)
                    .ComUnidadeMedida(item.UnidadeMedida)
                    .ComAliquota(item.Aliquota)
                    .Build());
            }

            arquivo.Arquivo.InventarioModeloAlterdataContabil = inventario.Arquivo;
            arquivo.Arquivo.Salvar();
        }

        private void RetornoGerarArquivo(object obj)
        {
            try
            {
                // An Exception from the background process is rethrown so the catch below shows
                // its message in the same dialog as any other failure.
                var erro = obj as Exception;
                if (erro != null)
                    throw erro;

                if (DialogoFactory.MostrarDialogoSimNao("Arquivo(s) gerado(s) com sucesso. Abrir o diretório?", false, 0, HorizontalAlignment.Center) == MessageBoxResult.Yes)
                    Process.Start("explorer.exe", "\"" + DiretorioArquivo + "\"");
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        private bool PodeExportar()
        {
            return HelperObject.IsNot<InventarioDtoNull>(_resultado) && _resultado.Itens.Any();
        }

        private void GerarInventario()
        {
            // `.Result` blocks until the async service call finishes, and the returned
            // `InventarioDto` replaces `_resultado`.
            _service.Canal<IGeradorArquivoInventarioModuleService, InventarioDto>(service =>
                _resultado = service.ObterArquivoAsync(_geradorArquivoInventarioDto, true).Result);
        }

        private void RetornoGerarInventario(object obj)
        {
            // After showing the error, it does not return; it falls through to the emptiness
            // check, which tests whatever `_resultado` currently holds.
            var erro = obj as Exception;
            if (erro != null)
                DialogoFactory.MostrarDialogoConfirma(erro.Message, false, HorizontalAlignment.Center);

            if (HelperObject.Is<InventarioDtoNull>(_resultado) || !_resultado.Itens.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum produto foi encontrado.", false, HorizontalAlignment.Center);
                return;
            }

            // The old items tab is removed before the new one is added, so the form keeps a single
            // items tab, which then gets focus.
            FormularioInventario.RemoverAba(FormularioInventario.Abas.FirstOrDefault(x => x is ItensGeradorInventarioAbaViewModel));
            FormularioInventario.AdicionarProjetarAbas(new ItensGeradorInventarioAbaViewModel(new ItensGeradorInventarioViewModel(_resultado)));
            FormularioInventario.PosicionarNaUltimaAba();
        }

        private bool PodeExecutar()
        {
            // Execution is allowed only once a form exists and reports itself valid.
            return Formulario != null && Formulario.Valido;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // The form is built only once; later navigation parameters leave an existing form
                // untouched.
                if (!HelperObject.IsNull(Formulario))
                    return;

                // Fetches the default parameters through `DadosSistema`'s service, not the
                // injected `_service`.
                var dto = DadosSistema.GetService().Canal<IGeradorArquivoInventarioModuleService, GeradorArquivoInventarioDto>(s => s.ObterParametrosArquivoInventarioDto());
                Formulario = new InformacaoGeradorInventarioViewModel(dto).CriarFormulario();
            }
            catch (Exception ex)
            {
                // The inner exception's message is appended when present, and the view is closed
                // because no form could be built.
                DialogoFactory.MostrarDialogoConfirma(ex.Message + Environment.NewLine + ex.InnerException?.Message, false, HorizontalAlignment.Center);
                FecharView();
            }
        }

        public override void Dispose()
        {
            // `ExecutarCommand` is cleared before the base class disposes the rest.
            ExecutarCommand = null;
            base.Dispose();
        }
    }
}
