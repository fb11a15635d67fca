/*
 * Lets the user edit a list of RelacaoProdutoServicoConversao entries keyed by internal product
 * code, for an XML DF-e tab. Rows can be imported from an .xlsx file, exported to one, and
 * registered in the Unity container on confirmation. The tab starts hidden and shows or hides
 * itself on each LiberarBloquearAbasEvent, which RelacaoProdutoFornecedor publishes from its own
 * validity. Its own IsValid is fixed at true.
 */
using Prism.Events;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Util;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Util;
using TalriBex.Framework.AppServices.Enums;

namespace TalriBex.Module.Models.XmlDfe
{
    public class ProdutoServico : TabItem, IRelacao
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProdutoServicoEmpresaArquivoAppService _produtoServicoEmpresaArquivoAppService;
        private string _diretorioArquivoRelacaoCodigoQuantidadeImportado;
        /// <summary>
        /// Collapsed until the first LiberarBloquearAbasEvent, and changed only by that event.
        /// </summary>
        private Visibility _visibility = Visibility.Collapsed;

        public ProdutoServico(string tituloTabItem, string subTituloTabItem, IUnityContainer container, IEventAggregator eventAggregator,
          IProdutoServicoEmpresaArquivoAppService produtoServicoEmpresaArquivoAppService) : base(tituloTabItem, subTituloTabItem)
        {
            _container = container;
            _eventAggregator = eventAggregator;
            _produtoServicoEmpresaArquivoAppService = produtoServicoEmpresaArquivoAppService;
            AssinarEventos();
        }

        private void AssinarEventos()
        {
            // The property reads this field, so the handler must raise the change itself for the
            // view to update.
            _eventAggregator.GetEvent<LiberarBloquearAbasEvent>().Subscribe((visibility) =>
            {
                _visibility = visibility;
                RaisePropertyChanged(() => IsVisibility);
            });
        }

        public async void ImportarArquivo()
        {
            var openFileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = "Excel files (*.xlsx)|*.xlsx"
            };

            var dialogResult = openFileDialog.ShowDialog();

            if (dialogResult == false)
                return;

            _diretorioArquivoRelacaoCodigoQuantidadeImportado = openFileDialog.FileName;

            // Sends the CodigoInterno of each current row, with the selected file, to the app
            // service, and swaps in the returned list. The path is remembered first so that export
            // can default to it.
            Relacoes = await _produtoServicoEmpresaArquivoAppService.ObterRelacaoProdutoServico(
                Relacoes.Select(r => r.CodigoInterno).ToList(), openFileDialog.FileName);

            RaisePropertyChanged(() => Relacoes);

            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
        }

        public async void ExportarArquivo()
        {
            // Path.GetDirectoryName and Path.GetFileName return null before any import, so the
            // dialog starts at C:\ with RelacaoProdutoServiço.xlsx.
            var diretorioPasta = Path.GetDirectoryName(_diretorioArquivoRelacaoCodigoQuantidadeImportado);
            var nomeArquivo = Path.GetFileName(_diretorioArquivoRelacaoCodigoQuantidadeImportado);

            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = diretorioPasta ?? @"C:\",
                FileName = nomeArquivo ?? "RelacaoProdutoServiço.xlsx",
                Filter = "Excel files (*.xlsx)|*.xlsx"
            };

            var dialogResult = saveFileDialog.ShowDialog();

            // Any result other than true, including a null result, ends the export without writing
            // a file or publishing the focus event.
            if (dialogResult != true)
                return;

            await _produtoServicoEmpresaArquivoAppService.ExportarRelacaoProdutoServico(saveFileDialog.FileName, Relacoes);
            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
        }

        public void Confirmar()
        {
            // Code that later resolves IEnumerable<RelacaoProdutoServicoConversao> from the
            // container gets this list as it stood at confirmation.
            _container.RegisterInstance(typeof(IEnumerable<RelacaoProdutoServicoConversao>), Relacoes);
        }

        public IEnumerable<RelacaoProdutoServicoConversao> Relacoes { get; protected set; }

        public bool DadosCarregados { get; protected set; }

        public override bool IsValid => true;

        public override Visibility IsVisibility => _visibility;
    }
}
