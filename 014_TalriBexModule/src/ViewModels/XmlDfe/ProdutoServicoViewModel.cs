/*
 * Keeps the product code relations for this step in sync with the other steps. The constructor
 * creates the commands, subscribes to three Prism events and starts a background load, in that
 * order. Supplier items added elsewhere are appended to Relacoes, and removals drop numeric codes
 * above a threshold. Cost-price events fill PrecoCusto on the matching entry. Each change
 * reassigns Relacoes and raises its property change so bound grids refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Models.XmlDfe;
using Microsoft.Practices.Unity;
using Prism.Events;

namespace TalriBex.Module.ViewModels.XmlDfe
{
    public class ProdutoServicoViewModel : ProdutoServico
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IProdutoServicoEmpresaArquivoAppService _produtoServicoEmpresaArquivoAppService;

        public ProdutoServicoViewModel(IUnityContainer container, IEventAggregator eventAggregator, IProdutoServicoEmpresaArquivoAppService produtoServicoEmpresaArquivoAppService)
            : base("Estoque", "Informe a quantidade dos produtos", container, eventAggregator, produtoServicoEmpresaArquivoAppService)
        {
            _eventAggregator = eventAggregator;
            _produtoServicoEmpresaArquivoAppService = produtoServicoEmpresaArquivoAppService;

            AssinarComandos();
            AssinarEventos();
            CarregarListaRelacaoCodigos();
        }

        public ICommand ImportarArquivoCommand { get; private set; }
        public ICommand ExportarArquivoCommand { get; private set; }
        public ICommand ConfirmarCommand { get; private set; }
        public ICommand ConfigurarGridControlRelacaoCodigoQuantidadeCommand { get; set; }

        #region Métodos

        private void AssinarComandos()
        {
            ImportarArquivoCommand = new DelegateCommand(ImportarArquivo);
            ExportarArquivoCommand = new DelegateCommand(ExportarArquivo);
            ConfirmarCommand = new DelegateCommand(Confirmar);
            ConfigurarGridControlRelacaoCodigoQuantidadeCommand = new DelegateCommand<GridControl>(ConfigurarGridControlRelacaoCodigoQuantidade);
        }

        private void AssinarEventos()
        {
            _eventAggregator.GetEvent<AdicionarProdutosRelacaoFornecedorEvent>().Subscribe(AdicionarProdutosRelacaoFornecedor);
            _eventAggregator.GetEvent<RemoverProdutosRelacaoFornecedorEvent>().Subscribe(RemoverProdutosRelacaoFornecedor);
            _eventAggregator.GetEvent<AtualizarPrecoCustoProdutoEvent>().Subscribe(AtualizarPrecoCustoProduto);
        }

        /// <summary>
        /// The key names the product whose cost price is fetched, and the value is the internal
        /// code of the relation to update. The price is fetched before the lookup, so the service
        /// is called even when no relation matches and the update is skipped.
        /// </summary>
        private void AtualizarPrecoCustoProduto(KeyValuePair<string, string> relacao)
        {
            var precoCusto = _produtoServicoEmpresaArquivoAppService.ObterPrecoCustoProdutoServico(relacao.Key);

            var itemRelacao = Relacoes.FirstOrDefault(r => r.CodigoInterno == relacao.Value);

            if (itemRelacao is null)
            {
                return;
            }

            itemRelacao.PrecoCusto = precoCusto;
        }

        private void CarregarListaRelacaoCodigos()
        {
            // Unwrap makes the continuation wait for the awaited load inside the async lambda, not
            // for the outer task, which ends as soon as the lambda hands back its inner task. The
            // continuation then refreshes bindings, sets DadosCarregados and publishes
            // DadosCarregadosEvent.
            System.Threading.Tasks.Task.Factory.StartNew(async () => Relacoes = await _produtoServicoEmpresaArquivoAppService.ObterRelacaoProdutoServico()).Unwrap().ContinueWith(task =>
            {
                RaisePropertyChanged(() => Relacoes);
                DadosCarregados = true;

                _eventAggregator.GetEvent<DadosCarregadosEvent>().Publish();
            });
        }

        private void AdicionarProdutosRelacaoFornecedor(IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> itensRelacaoProdutoFornecedor)
        {
            // Each supplier item becomes a new relation carrying only its internal code and
            // product name, with other fields at their defaults. Items are appended without
            // checking for codes already in the list.
            Relacoes = Relacoes.Concat(itensRelacaoProdutoFornecedor.Select(itemRelacaoProdutoFornecedor => new RelacaoProdutoServicoConversao
            {
                CodigoInterno = itemRelacaoProdutoFornecedor.CodigoInterno,
                NomeProduto = itemRelacaoProdutoFornecedor.NomeProduto

            }).ToList());

            RaisePropertyChanged(() => Relacoes);
        }

        private void RemoverProdutosRelacaoFornecedor(long primeiroCodigoInterno)
        {
            // Removes relations whose code is under 8 characters, all digits and numerically
            // greater than the given code. For 100, "101" goes while "100", "ABC" and "12345678"
            // stay. The length limit keeps the conversion well inside the Int64 range. Except
            // yields distinct elements, so equal relations that remain collapse into one.
            Relacoes = Relacoes.Except(Relacoes.Where(r => r.CodigoInterno.Length < 8 && r.CodigoInterno.All(char.IsDigit) && Convert.ToInt64(r.CodigoInterno) > primeiroCodigoInterno).ToList());

            RaisePropertyChanged(() => Relacoes);
        }

        private void ConfigurarGridControlRelacaoCodigoQuantidade(GridControl gridControl)
        {
            // Each public property of RelacaoProdutoServicoConversao needs a grid column of the
            // same name and a LengthAttribute, because both are used without a null check. The
            // attribute value becomes the column width, and only properties marked with
            // EditableAttribute can be edited.
            foreach (var propriedade in typeof(RelacaoProdutoServicoConversao).GetProperties())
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
