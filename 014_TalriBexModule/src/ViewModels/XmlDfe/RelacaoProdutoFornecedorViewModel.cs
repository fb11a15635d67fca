/*
 * Loads the product/supplier code relations and the internal codes of products already registered,
 * then uses both to decide whether tabs are released and whether
 * DeveGerarCadastroProdutoNaoRelacionado runs. The constructor starts this load in the background.
 * Its continuation raises the Relacoes change, sets DadosCarregados and publishes
 * DadosCarregadosEvent whichever path the load took. The grid is set up from the properties of
 * ItemRelacaoProdutoFornecedorArquivoConversao. Cell validation goes through a command that
 * receives the grid's validation arguments.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Models.XmlDfe;
using TalriBex.Module.Services.Interfaces;
using Microsoft.Practices.Unity;
using Prism.Events;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace TalriBex.Module.ViewModels.XmlDfe
{
    public class RelacaoProdutoFornecedorViewModel : RelacaoProdutoFornecedor
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRelacaoProdutoFornecedorArquivoAppService _relacaoProdutoFornecedorArquivoAppService;
        private readonly IProdutoServicoEmpresaArquivoAppService _produtoServicoEmpresaArquivoAppService;

        public RelacaoProdutoFornecedorViewModel(IUnityContainer container, IEventAggregator eventAggregator, IRelacaoProdutoFornecedorArquivoAppService relacaoProdutoFornecedorArquivoAppService, IProdutoServicoEmpresaArquivoAppService produtoServicoEmpresaArquivoAppService, IDialogoPerguntaService dialogoPerguntaService)
            : base("Produto/Fornecedor", "Relacione os códigos com o fornecedor", container, eventAggregator, relacaoProdutoFornecedorArquivoAppService, produtoServicoEmpresaArquivoAppService, dialogoPerguntaService)
        {
            _eventAggregator = eventAggregator;
            _relacaoProdutoFornecedorArquivoAppService = relacaoProdutoFornecedorArquivoAppService;
            _produtoServicoEmpresaArquivoAppService = produtoServicoEmpresaArquivoAppService;

            AssinarComandos();
            CarregarListaRelacaoProdutoFornecedor();
        }

        public ICommand ImportarArquivoCommand { get; private set; }
        public ICommand ExportarArquivoCommand { get; private set; }
        public ICommand ConfirmarCommand { get; private set; }
        public ICommand ConfigurarGridControlRelacaoProdutoFornecedorCommand { get; set; }
        public ICommand VerificarCodigoInternoExistenteCommand { get; set; }
        public ICommand ValidarGridControlRelacaoProdutoFornecedorCommand { get; set; }

        #region Métodos

        private void AssinarComandos()
        {
            ImportarArquivoCommand = new DelegateCommand(ImportarArquivo);
            ExportarArquivoCommand = new DelegateCommand(ExportarArquivo);
            ConfirmarCommand = new DelegateCommand(Confirmar);
            ConfigurarGridControlRelacaoProdutoFornecedorCommand = new DelegateCommand<GridControl>(ConfigurarGridControlRelacaoProdutoFornecedor);
            VerificarCodigoInternoExistenteCommand = new DelegateCommand<GridCellValidationEventArgs>(VerificarCodigoInternoExistente);
            ValidarGridControlRelacaoProdutoFornecedorCommand = new DelegateCommand(ValidarGridControlRelacaoProdutoFornecedor);
        }

        private void CarregarListaRelacaoProdutoFornecedor()
        {
            Task.Factory.StartNew(async () =>
            {
                // The two loads run one after the other. The registered products are reduced to a
                // list holding only their internal codes.
                Relacoes = await _relacaoProdutoFornecedorArquivoAppService.ObterRelacaoProdutoFornecedor();

                CodigosInternosExistentes = (await _produtoServicoEmpresaArquivoAppService.ObterRelacaoProdutoServico()).Select(p => p.CodigoInterno).ToList();

                // With no relations, tabs are released at once and nothing else runs.
                if (!Relacoes.Any())
                {
                    LiberarBloquearAbas();
                    return;
                }

                // When products are already registered, the method ends here without calling
                // LiberarBloquearAbas.
                if (CodigosInternosExistentes.Any())
                {
                    return;
                }

                // This is reached only when relations exist and no product is registered. The
                // option is hidden, DeveGerarCadastroProdutoNaoRelacionado is awaited, and only
                // then are tabs released.
                ExibirGerarCadastroProdutoNaoRelacionado = Visibility.Collapsed;

                await DeveGerarCadastroProdutoNaoRelacionado();

                LiberarBloquearAbas();
            }).Unwrap().ContinueWith(task =>
            {
                // Because of Unwrap, this runs after the inner async work completes, whichever of
                // the three paths it took.
                RaisePropertyChanged(() => Relacoes);
                DadosCarregados = true;

                _eventAggregator.GetEvent<DadosCarregadosEvent>().Publish();
            });
        }

        private void ConfigurarGridControlRelacaoProdutoFornecedor(GridControl gridControl)
        {
            foreach (var propriedade in typeof(ItemRelacaoProdutoFornecedorArquivoConversao).GetProperties())
            {
                var coluna = gridControl.Columns[propriedade.Name];

                var tamanhoPropriedade = propriedade.GetCustomAttribute<Framework.Attributes.LengthAttribute>();
                var permissaoEdicao = propriedade.GetCustomAttribute<Framework.Attributes.EditableAttribute>();

                // A property marked with IgnoreAttribute loses its grid column. This check comes
                // before the length is used, so such a property needs no LengthAttribute.
                if (!(propriedade.GetCustomAttribute<IgnoreAttribute>() is null))
                {
                    gridControl.Columns.Remove(coluna);
                    return;
                }

                // Every other property needs a same-named column and a LengthAttribute for its
                // width. Editing is allowed only when EditableAttribute is present.
                coluna.Width = tamanhoPropriedade.Valor;
                coluna.AllowEditing = permissaoEdicao is null ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
            }
        }
        #endregion
    }
}
