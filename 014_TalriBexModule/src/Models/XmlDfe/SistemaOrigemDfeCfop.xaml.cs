/*
 * Lets the user edit a list of CFOP conversions (RelacaoCfopConversao) for an XML DF-e tab. The
 * user can replace the list from an .xlsx file, write it back out to one, and on confirmation hand
 * it to the Unity container. The tab starts hidden. It becomes visible or hidden whenever a
 * LiberarBloquearAbasEvent arrives, and RelacaoProdutoFornecedor publishes that event from its own
 * validity. After an import or export, an AtualizarFocoComponenteEvent is published so listeners
 * can restore focus.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Util;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Util;
using TalriBex.Framework.AppServices.Enums;

namespace TalriBex.Module.Models.XmlDfe
{
    /// <summary>
    /// IsValid is fixed at true, so this tab never blocks confirmation itself; only its visibility
    /// depends on another tab.
    /// </summary>
    public class RelacaoCfop : TabItem, IRelacao
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;
        private readonly IRelacaoCfopArquivoAppService _relacaoCfopArquivoAppService;
        private string _diretorioArquivoRelacaoCfopImportado;
        /// <summary>
        /// Changed only by the LiberarBloquearAbasEvent handler, so until the first event arrives
        /// the tab reports Collapsed.
        /// </summary>
        private Visibility _visibility = Visibility.Collapsed;

        public RelacaoCfop(string tituloTabItem, string subTituloTabItem, IUnityContainer container, IEventAggregator eventAggregator,
          IRelacaoCfopArquivoAppService relacaoCfopArquivoAppService) : base(tituloTabItem, subTituloTabItem)
        {
            _container = container;
            _eventAggregator = eventAggregator;
            _relacaoCfopArquivoAppService = relacaoCfopArquivoAppService;
            AssinarEventos();
        }

        private void AssinarEventos()
        {
            // Subscribed once from the constructor. Each publication stores the new visibility and
            // raises a change on IsVisibility, because that property reads this field and would
            // not notify on its own.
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

            // Kept so that a later export suggests the same folder and file name as the last
            // imported file.
            _diretorioArquivoRelacaoCfopImportado = openFileDialog.FileName;

            // Sends the CfopSaida values of the current list, with the chosen path, to the app
            // service, and replaces the whole list with what it returns.
            Relacoes = await _relacaoCfopArquivoAppService.ObterRelacaoArquivoCfop(Relacoes.Select(r => r.CfopSaida).ToList(), openFileDialog.FileName);

            RaisePropertyChanged(() => Relacoes);

            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
        }

        public async void ExportarArquivo()
        {
            // Before any import the stored path is null, and Path.GetDirectoryName and
            // Path.GetFileName then return null, so the ?? fallbacks below supply C:\ and
            // RelacaoCfop.xlsx.
            var diretorioPasta = Path.GetDirectoryName(_diretorioArquivoRelacaoCfopImportado);
            var nomeArquivo = Path.GetFileName(_diretorioArquivoRelacaoCfopImportado);

            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = diretorioPasta ?? @"C:\",
                FileName = nomeArquivo ?? "RelacaoCfop.xlsx",
                Filter = "Excel files (*.xlsx)|*.xlsx"
            };

            var dialogResult = saveFileDialog.ShowDialog();

            if (dialogResult == false)
                return;

            await _relacaoCfopArquivoAppService.ExportarRelacaoCfop(saveFileDialog.FileName, Relacoes);
            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
        }

        public void Confirmar()
        {
            // Registers the current list as the instance for IEnumerable<RelacaoCfopConversao>, so
            // later resolutions of that type from the container receive this exact list.
            _container.RegisterInstance(typeof(IEnumerable<RelacaoCfopConversao>), Relacoes);
        }

        public IEnumerable<RelacaoCfopConversao> Relacoes { get; protected set; }

        public bool DadosCarregados { get; protected set; }

        public override bool IsValid => true;

        public override Visibility IsVisibility => _visibility;
    }
}
