/*
 * Backs the payment-and-receipt screen, whose grid lists relation records fetched from the file
 * app service. The constructor first creates the commands and then starts an asynchronous load.
 * When the load finishes, it fills Relacoes, raises its change notification, sets DadosCarregados
 * and publishes DadosCarregadosEvent. The grid's columns are shaped from attributes on the
 * properties of PagamentoRecebimentoArquivoConversao when the view passes its GridControl to the
 * configuration command.
 */
using DevExpress.Xpf.Grid;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Models.XmlDfe;
using Microsoft.Practices.Unity;
using Prism.Events;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalriBex.Module.ViewModels.XmlDfe
{
    public class PagamentoRecebimentoViewModel : PagamentoRecebimento
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IPagamentoRecebimentoArquivoAppService _pagamentoRecebimentoArquivoAppService;

        public PagamentoRecebimentoViewModel(IUnityContainer container, IEventAggregator eventAggregator, IPagamentoRecebimentoArquivoAppService pagamentoRecebimentoArquivoAppService)
            : base("Pagamento e recebimento", "Informe as parcelas quitadas", container, eventAggregator, pagamentoRecebimentoArquivoAppService)
        {
            _eventAggregator = eventAggregator;
            _pagamentoRecebimentoArquivoAppService = pagamentoRecebimentoArquivoAppService;

            AssinarComandos();
            CarregarListaRelacaoPagamentosRecebimentos();
        }

        public ICommand ImportarArquivoCommand { get; private set; }
        public ICommand ExportarArquivoCommand { get; private set; }
        public ICommand ConfirmarCommand { get; private set; }
        public ICommand ConfigurarGridControlRelacaoPagamentoRecebimentoCommand { get; set; }

        private void AssinarComandos()
        {
            ImportarArquivoCommand = new DevExpress.Mvvm.DelegateCommand(ImportarArquivo);
            ExportarArquivoCommand = new DevExpress.Mvvm.DelegateCommand(ExportarArquivo);
            ConfirmarCommand = new DevExpress.Mvvm.DelegateCommand(Confirmar);
            ConfigurarGridControlRelacaoPagamentoRecebimentoCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(ConfigurarGridControlRelacaoPagamentoRecebimento);
        }

        private void CarregarListaRelacaoPagamentosRecebimentos()
        {
            // StartNew with an async lambda yields a Task<Task>. Unwrap turns it into the inner
            // task, so the continuation waits for the service call itself and not just for the
            // lambda to reach its first await.
            Task.Factory
                .StartNew(async () => Relacoes = await _pagamentoRecebimentoArquivoAppService.ObterRelacaoPagamentoRecebimento())
                .Unwrap()
                .ContinueWith(task => 
                {
                    base.RaisePropertyChanged(() => Relacoes);

                    // The flag is set before publishing, so event handlers that read
                    // DadosCarregados already see true.
                    DadosCarregados = true;
                    _eventAggregator.GetEvent<DadosCarregadosEvent>().Publish();
                });
        }

        private void ConfigurarGridControlRelacaoPagamentoRecebimento(GridControl gridControl)
        {
            var properties = typeof(PagamentoRecebimentoArquivoConversao).GetProperties();

            foreach (var item in properties)
            {
                // Columns are looked up by property name, so each property is expected to match a
                // column field name in the grid.
                var column = gridControl.Columns[item.Name];

                var length = item.GetCustomAttribute<LengthAttribute>();
                var editable = item.GetCustomAttribute<EditableAttribute>();
                var ignore = item.GetCustomAttribute<IgnoreAttribute>();

                // Ignored properties lose their column entirely and skip the width and editing
                // setup.
                if (ignore != null)
                {
                    gridControl.Columns.Remove(column);
                    continue;
                }

                // Each non-ignored property must carry LengthAttribute, which is read without a
                // null check. For example, a property with Length Valor 80 and no
                // EditableAttribute gets an 80-wide read-only column.
                column.Width = length.Valor;
                column.AllowEditing = (editable != null) ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            }
        }
    }
}
