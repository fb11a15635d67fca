/*
 * Searches the IMendes service for products matching a description and lets the user pick one as
 * the similar product. On projection the description is taken from the linked product/service, and
 * a search starts without user action. Each search checks the logged-in company's client status
 * first. It then posts the normalized description and refills Lista with the returned products,
 * with a loader shown throughout. When the DTO is updated, the item selected in Lista becomes
 * ProdutoRelacionado.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.DescricaoProdutos;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using DescricaoProdutosEnvio = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados.DescricaoProdutos;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarProdutoSimilarViewModel : ViewModelDtoBase<ProdutoVinculado>, IViewModelPrincipal
    {
        private readonly ApiIMendesService _apiIMendesService;
        /// <summary>
        /// The parameterless constructor leaves the API client, the search command and Lista unset.
        /// </summary>
        public ConsultarProdutoSimilarViewModel(){}
        public ConsultarProdutoSimilarViewModel(ProdutoVinculado dto, ApiIMendesService apiIMendesService) : base(dto)
        {
            _apiIMendesService = apiIMendesService;
            PesquisarPorDescricaoCommand = new DelegateCommand(PesquisarPorDescricao, PodePesquisarPorDescricao);
            Lista = new Lista<Produto>();
        }

        private void PesquisarPorDescricao()
        {
            ThreadPrincipal.Executar(async () => await Consultar());
        }

        public async Task Consultar()
        {
            try
            {
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Consultando produto na base IMendes..."));

                // An empty description, a failed status check or a failed request all end in the
                // catch, which shows the message. The finally block still hides the loader.
                if (string.IsNullOrEmpty(Descricao))
                    throw new Exception("Informe a descrição do produto.");

                var statusCliente = await _apiIMendesService.GetAsync<StatusCliente>(IMendesGetStatusCliente.Criar().ComCnpj(DadosSistema.EmpresaLogada.CpfCnpj));
                // When the status call reports no success, its mensagem becomes the error shown to
                // the user.
                if (!statusCliente.sucesso)
                    throw new Exception(statusCliente.mensagem);

                // Accents and parentheses are stripped by the helpers, each space becomes % and
                // the text is uppercased with the invariant culture. For example, "cafe moido" is
                // sent as "CAFE%MOIDO".
                var produtos = await _apiIMendesService.PostAsync<DescricaoProdutos>(IMendesPostEnviaRecebeDados.Criar().ComDados(DescricaoProdutosEnvio.Criar().ComCnpj(DadosSistema.EmpresaLogada.CpfCnpj).ComDescricao(Descricao.RemoverAcentos().RemoverParanteses().Replace(" ", "%").ToUpper(CultureInfo.InvariantCulture))), "application/json");

                // Lista is cleared only after both calls return, so a failed search leaves the
                // previous results in place.
                Lista.Limpar();

                foreach (var produto in produtos.produto)
                    Lista.Adicionar(produto);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        /// <summary>
        /// The search command is enabled only while Descricao has text.
        /// </summary>
        private bool PodePesquisarPorDescricao()
        {
            return !string.IsNullOrEmpty(Descricao);
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public Lista<Produto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // This reads through ProdutoServicoEmpresa and ProdutoServico, so both must be set
            // before projection.
            Descricao = Dto.ProdutoServicoEmpresa.ProdutoServico.Descricao;
            PesquisarPorDescricao();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The base update runs first. Then the selection is stored on this view model's Dto,
            // not on the dto argument, and no selection stores null.
            base.AtualizarDto(ref dto);
            Dto.ProdutoRelacionado = Lista.ItemSelecionado;
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            return new ConsultarProdutoSimilarFormulario(Dto, _apiIMendesService);
        }

        public ICommand PesquisarPorDescricaoCommand { get; set; }

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Lista is disposed after the base cleanup.
            Lista.Dispose();
        }
    }
}
