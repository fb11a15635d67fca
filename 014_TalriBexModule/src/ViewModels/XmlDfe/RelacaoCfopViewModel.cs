/*
 * Holds the CFOP relation list for this step and exposes import, export, confirm and grid-setup
 * commands for the view. The constructor creates the commands and then starts loading the list
 * from the service in the background. When the load finishes, the Relacoes change is raised,
 * DadosCarregados is set and DadosCarregadosEvent is published, so listeners know this step is
 * ready.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Models.XmlDfe;
using Microsoft.Practices.Unity;
using Prism.Events;
using System.Windows.Input;

namespace TalriBex.Module.ViewModels.XmlDfe
{
    public class RelacaoCfopViewModel : RelacaoCfop
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRelacaoCfopArquivoAppService _relacaoCfopArquivoAppService;

        public RelacaoCfopViewModel(IUnityContainer container, IEventAggregator eventAggregator, IRelacaoCfopArquivoAppService relacaoCfopArquivoAppService)
            : base("CFOP", "Relacione a cfop de saída com a entrada", container, eventAggregator, relacaoCfopArquivoAppService)
        {
            _eventAggregator = eventAggregator;
            _relacaoCfopArquivoAppService = relacaoCfopArquivoAppService;

            AssinarComandos();
            CarregarListaRelacaoCfop();
        }

        public ICommand ImportarArquivoCommand { get; private set; }
        public ICommand ExportarArquivoCommand { get; private set; }
        public ICommand ConfirmarCommand { get; private set; }
        public ICommand ConfigurarGridControlRelacaoPagamentoRecebimentoCommand { get; set; }

        #region Métodos

        private void AssinarComandos()
        {
            ImportarArquivoCommand = new DelegateCommand(ImportarArquivo);
            ExportarArquivoCommand = new DelegateCommand(ExportarArquivo);
            ConfirmarCommand = new DelegateCommand(Confirmar);
            ConfigurarGridControlRelacaoPagamentoRecebimentoCommand = new DelegateCommand<GridControl>(ConfigurarGridControlRelacaoPagamentoRecebimento);
        }

        private void CarregarListaRelacaoCfop()
        {
            // Unwrap ties the continuation to the completion of the awaited
            // ObterRelacaoArquivoCfop call. Without it, the continuation would follow the outer
            // task, which ends as soon as the async lambda returns its inner task.
            System.Threading.Tasks.Task.Factory.StartNew(async () => Relacoes = await _relacaoCfopArquivoAppService.ObterRelacaoArquivoCfop()).Unwrap().ContinueWith(task =>
            {
                RaisePropertyChanged(() => Relacoes);
                DadosCarregados = true;

                _eventAggregator.GetEvent<DadosCarregadosEvent>().Publish();
            });
        }

        private void ConfigurarGridControlRelacaoPagamentoRecebimento(GridControl gridControl)
        {
            // The column layout comes from the properties of PagamentoRecebimentoArquivoConversao.
            // Each property needs a same-named grid column and a LengthAttribute for its width,
            // since neither is null-checked. A column is editable only when its property carries
            // EditableAttribute.
            foreach (var propriedade in typeof(PagamentoRecebimentoArquivoConversao).GetProperties())
            {
                var coluna = gridControl.Columns[propriedade.Name];

                var tamanhoPropriedade = propriedade.GetCustomAttribute<Framework.Attributes.LengthAttribute>();
                var permissaoEdicao = propriedade.GetCustomAttribute<Framework.Attributes.EditableAttribute>();

                coluna.Width = tamanhoPropriedade.Valor;
                coluna.AllowEditing = permissaoEdicao is null ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
            }
        }

        #endregion
    }
}
