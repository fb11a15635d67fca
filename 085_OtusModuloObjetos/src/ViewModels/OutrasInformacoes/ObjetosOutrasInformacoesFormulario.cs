/*
 * Builds the form's tabs for an object's other information, adding the DAV OS, product, service
 * and technician tabs in that order from the constructor. Each tab wraps one search view model in
 * an InformacaoAbaViewModel, built from the given view model's ObjetoDto and the shared service.
 * Each is handed to AdicionarProjetarAbas as a one-element array.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Objetos.ViewModels.OutrasInformacoes
{
    public class ObjetosOutrasInformacoesFormulario : Formulario
    {
        public ObjetosOutrasInformacoesFormulario(ObjetosOutrasInformacoesViewModel viewModel, IWService service)
        {
            AdicionarAbas(viewModel, service);
        }

        private void AdicionarAbas(ObjetosOutrasInformacoesViewModel viewModel, IWService service)
        {
            // The tabs are added in this call order, so reordering these calls changes the
            // sequence passed to AdicionarProjetarAbas.
            AdicionarAbaDavOs(viewModel, service);
            AdicionarAbaProduto(viewModel, service);
            AdicionarAbaServico(viewModel, service);
            AdicionarAbaTecnico(viewModel, service);
        }

        private void AdicionarAbaDavOs(ObjetosOutrasInformacoesViewModel viewModel, IWService service)
        {
            // The tab receives the ObjetoDto reference held at construction time, so a later
            // assignment to viewModel.ObjetoDto does not reach tabs that are already built.
            var viewModels = new IAbaViewModelBase[]
            {
                new InformacaoAbaViewModel(new DavOsViewModel(viewModel.ObjetoDto,service))
            };
            AdicionarProjetarAbas(viewModels);
        }

        private void AdicionarAbaProduto(ObjetosOutrasInformacoesViewModel viewModel, IWService service)
        {
            var viewModels = new IAbaViewModelBase[]
            {
                new InformacaoAbaViewModel(new ProdutoViewModel(viewModel.ObjetoDto, service))
            };
            AdicionarProjetarAbas(viewModels);
        }

        private void AdicionarAbaServico(ObjetosOutrasInformacoesViewModel viewModel, IWService service)
        {
            var viewModels = new IAbaViewModelBase[]
            {
                new InformacaoAbaViewModel(new ServicoViewModel(viewModel.ObjetoDto, service))
            };
            AdicionarProjetarAbas(viewModels);
        }

        private void AdicionarAbaTecnico(ObjetosOutrasInformacoesViewModel viewModel, IWService service)
        {
            var viewModels = new IAbaViewModelBase[]
            {
                new InformacaoAbaViewModel(new TecnicoViewModel(viewModel.ObjetoDto, service))
            };
            AdicionarProjetarAbas(viewModels);
        }
    }
}
