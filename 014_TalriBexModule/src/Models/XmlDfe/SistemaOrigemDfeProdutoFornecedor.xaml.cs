/*
 * Lets the user edit how supplier product codes (CodigoFornecedor) map to the company's internal
 * product codes (CodigoInterno). The list can be imported from .xlsx, exported, checked cell by
 * cell in a DevExpress grid, and registered in the Unity container on confirmation. Its validity
 * drives the other tabs. LiberarBloquearAbas publishes Visible when every row has an internal code
 * and the grid has no bad cell, and Collapsed otherwise. The RelacaoCfop and ProdutoServico tabs
 * use that event to show or hide themselves. The user can also ask for internal codes to be
 * generated for unmapped rows, and can later undo that through the same flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Grid;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.Framework.Models.Util;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Services.Interfaces;
using TalriBex.Module.Util;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using Prism.Events;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using TalriBex.Framework.AppServices.Enums;

namespace TalriBex.Module.Models.XmlDfe
{
    public class RelacaoProdutoFornecedor : TabItem, IRelacao
    {
        /// <summary>
        /// Highest internal code returned by the app service on the last generation. It is 0 until
        /// generation has run, and it marks the boundary between existing codes and generated ones.
        /// </summary>
        private long _ultimoCodigoInterno;
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProdutoServicoEmpresaArquivoAppService _produtoServicoEmpresaArquivoAppService;
        private readonly IRelacaoProdutoFornecedorArquivoAppService _relacaoProdutoFornecedorArquivoAppService;
        private readonly IDialogoPerguntaService _dialogoPerguntaService;
        private string _diretorioArquivoRelacaoProdutoFornecedorImportado;

        /// <summary>
        /// Set by cell validation and combined into IsValid. A single empty or unknown cell keeps
        /// the whole tab invalid until a valid value is entered.
        /// </summary>
        private bool GridControlValido { get; set; } = true;

        public RelacaoProdutoFornecedor(string tituloTabItem, string subTituloTabItem, IUnityContainer container,
          IEventAggregator eventAggregator, IRelacaoProdutoFornecedorArquivoAppService relacaoProdutoFornecedorArquivoAppService,
          IProdutoServicoEmpresaArquivoAppService produtoServicoEmpresaArquivoAppService, IDialogoPerguntaService dialogoPerguntaService) : base(tituloTabItem, subTituloTabItem)
        {
            _container = container;
            _eventAggregator = eventAggregator;
            _relacaoProdutoFornecedorArquivoAppService = relacaoProdutoFornecedorArquivoAppService;
            _produtoServicoEmpresaArquivoAppService = produtoServicoEmpresaArquivoAppService;
            _dialogoPerguntaService = dialogoPerguntaService;
        }

        public bool DadosCarregados { get; protected set; }

        public Visibility ExibirGerarCadastroProdutoNaoRelacionado { get; set; }

        public bool GerarCadastroProdutoNaoRelacionado
        {
            get { return GetProperty(() => GerarCadastroProdutoNaoRelacionado); }
            set
            {
                // The side effect runs before the new value is stored. True asks for confirmation
                // before generating codes; false immediately clears generated codes.
                if (value)
                    VerificaDeveGerarCadastroProdutoNaoRelacionado();
                else
                    RemoverGerarCadastroProdutoNaoRelacionado();

                SetProperty(() => GerarCadastroProdutoNaoRelacionado, value);
            }
        }

        private void RemoverGerarCadastroProdutoNaoRelacionado()
        {
            // Listeners receive the boundary code, so they can drop whatever they added for codes
            // above it.
            _eventAggregator.GetEvent<RemoverProdutosRelacaoFornecedorEvent>().Publish(_ultimoCodigoInterno);

            // Clears only codes of 1 to 7 characters, all digits, whose value is above the
            // boundary. Example: with boundary 120, the codes 121 and 122 are cleared, while 95
            // and 12345678 are kept.
            foreach (var relacao in Relacoes.Where(r => r.CodigoInterno.IsNotNullOrEmpty() && r.CodigoInterno.Length < 8 && r.CodigoInterno.All(Char.IsDigit) && Convert.ToInt64(r.CodigoInterno) > _ultimoCodigoInterno).ToList())
                relacao.CodigoInterno = String.Empty;

            RaisePropertyChanged(() => Relacoes);
            RaisePropertyChanged(() => IsValid);
            LiberarBloquearAbas();
        }

        protected async Task DeveGerarCadastroProdutoNaoRelacionado()
        {
            // Both the field and a local counter start from the last code. The field keeps the
            // boundary for removal, while the local counter is advanced per row.
            var ultimoCodigoInterno = await _produtoServicoEmpresaArquivoAppService.ObterUltimoCodigoInterno();
            _ultimoCodigoInterno = ultimoCodigoInterno;

            // Copies the rows that have no internal code, so the published list holds only the
            // rows this call changes. The rows themselves are modified in place and therefore show
            // up in Relacoes.
            var relacoes = new List<ItemRelacaoProdutoFornecedorArquivoConversao>(Relacoes.Where(r => r.CodigoInterno.IsNullOrEmpty()));

            // Numbers sequentially after the last code. With a last code of 120 and three empty
            // rows, they receive 121, 122 and 123.
            foreach (var relacao in relacoes)
                relacao.CodigoInterno = (++ultimoCodigoInterno).ToString();

            _eventAggregator.GetEvent<AdicionarProdutosRelacaoFornecedorEvent>().Publish(relacoes);

            RaisePropertyChanged(() => Relacoes);
            RaisePropertyChanged(() => IsValid);
            LiberarBloquearAbas();
        }

        private void VerificaDeveGerarCadastroProdutoNaoRelacionado()
        {
            // Generation runs only from the first callback given to the question service; no
            // action is passed as the second callback.
            _dialogoPerguntaService.RegistrarPergunta("Os produtos não relacionados serão cadastrados com tributação isenta, deseja continuar?",
                async () => await DeveGerarCadastroProdutoNaoRelacionado(),
                null);
        }

        /// <summary>
        /// A null list counts as valid, and so does an empty one, because All is true over no rows.
        /// Otherwise every row needs a non-empty internal code, and the grid must have no flagged
        /// cell.
        /// </summary>
        public override bool IsValid => (Relacoes?.All(r => r.CodigoInterno.IsNotNullOrEmpty()) ?? true) && GridControlValido;

        public override Visibility IsVisibility => Visibility.Visible;
        public IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> Relacoes { get; protected set; }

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

            _diretorioArquivoRelacaoProdutoFornecedorImportado = openFileDialog.FileName;

            // Sends the current supplier codes and the file path to the app service, and replaces
            // the list with its result. IsValid is not re-raised and LiberarBloquearAbas is not
            // called here.
            Relacoes = await _relacaoProdutoFornecedorArquivoAppService.ObterRelacaoProdutoFornecedor(
                Relacoes.Select(r => r.CodigoFornecedor).ToList(), openFileDialog.FileName);

            RaisePropertyChanged(() => Relacoes);

            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
        }

        protected void LiberarBloquearAbas()
        {
            // Publishes the visibility that RelacaoCfop and ProdutoServico apply to themselves, so
            // those tabs are shown only while this tab is valid.
            _eventAggregator.GetEvent<LiberarBloquearAbasEvent>().Publish(IsValid ? Visibility.Visible : Visibility.Collapsed);
        }

        protected void VerificarCodigoInternoExistente(GridCellValidationEventArgs args)
        {
            // An empty cell is accepted, so the editor shows no error, but it marks the grid
            // invalid so the tab cannot be confirmed.
            if (args.Value.IsNull())
            {
                args.IsValid = true;
                GridControlValido = false;
            }
            else if (!CodigosInternosExistentes.Contains(args.Value.ToString()))
            {
                // The value is compared as a string against CodigosInternosExistentes with
                // ordinal, case-sensitive string equality. The critical error keeps the cell in
                // error, and the other tabs are then re-evaluated.
                args.SetError("Código interno inexistente.", ErrorType.Critical);
                args.IsValid = false;
                GridControlValido = false;
                ValidarGridControlRelacaoProdutoFornecedor();
            }
            else
            {
                GridControlValido = true;
            }
        }

        protected void ValidarGridControlRelacaoProdutoFornecedor()
        {
            LiberarBloquearAbas();
            // Uses the row currently held in Relacao, so that property must point at the edited
            // row before this runs.
            _eventAggregator.GetEvent<AtualizarPrecoCustoProdutoEvent>().Publish(new KeyValuePair<string, string>(Relacao.CodigoFornecedor, Relacao.CodigoInterno));
            // Alterando o IsValid das Abas
            RaisePropertyChanged(() => IsValid);
        }

        public async void ExportarArquivo()
        {
            // With no prior import these return null, and the dialog falls back to C:\ and
            // RelacaoProdutoFornecedor.xlsx.
            var diretorioPasta = Path.GetDirectoryName(_diretorioArquivoRelacaoProdutoFornecedorImportado);
            var nomeArquivo = Path.GetFileName(_diretorioArquivoRelacaoProdutoFornecedorImportado);

            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = diretorioPasta ?? @"C:\",
                FileName = nomeArquivo ?? "RelacaoProdutoFornecedor.xlsx",
                Filter = "Excel files (*.xlsx)|*.xlsx"
            };

            var dialogResult = saveFileDialog.ShowDialog();

            if (dialogResult == false)
                return;

            await _relacaoProdutoFornecedorArquivoAppService.ExportarRelacaoProdutoFornecedor(saveFileDialog.FileName, Relacoes);
            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
        }

        public void Confirmar()
        {
            // Makes this list the container's instance for
            // IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao>, including any generated
            // codes.
            _container.RegisterInstance(typeof(IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao>), Relacoes);
        }

        public ItemRelacaoProdutoFornecedorArquivoConversao Relacao { get; set; }

        /// <summary>
        /// The set of internal codes a grid cell may contain. It is assigned outside this class and
        /// must be filled before cells are validated.
        /// </summary>
        public IEnumerable<string> CodigosInternosExistentes { get; protected set; }
    }
}
