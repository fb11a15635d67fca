/*
 * Builds the tabs of a person's "other information" form, choosing which tab view models to create
 * from the person's roles (customer, supplier, seller, technician) and from the system-wide IsPet
 * and IsHotel flags. The constructor runs a fixed sequence of private steps. Each step either
 * returns early or wraps its view models in InformacaoAbaViewModel and hands them to
 * AdicionarProjetarAbas. The receivable and payable view models are kept in fields so that
 * OnParcelasQuitadas can later push settled installments into both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class PessoasOutrasInformacoesFormulario : Formulario
    {
        /// <summary>
        /// Set only in AdicionarAbasFinanceiro, which the constructor always calls, so
        /// OnParcelasQuitadas can rely on it after construction; the same holds for
        /// _pagarViewModel.
        /// </summary>
        private ReceberViewModel _receberViewModel;
        private PagarViewModel _pagarViewModel;

        public PessoasOutrasInformacoesFormulario(PessoasOutrasInformacoesViewModel viewModel, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, Action<PessoaDto> navegarAgenda, Action<PessoaDto> navegarObjeto, ISessao sessao, NavigationBase navigation)
        {
            // Financial tabs are added unconditionally and first, which fills the two fields
            // before any other step runs.
            AdicionarAbasFinanceiro(viewModel, service, navegarFichaQuitar, sessao, navigation);
            AdicionarAbasClienteFornecedor(viewModel, service);
            AdicionarAbasVendedor(viewModel, service);
            AdicionarAbasTecnico(viewModel, service);
            AdicionarAbasContrato(viewModel, service);
            AdicionarAbaComissao(viewModel, service);
            // The animals tab needs pet mode, while the objects tab below needs the opposite, so
            // at most one of the two is ever added.
            if (Otus.Infraestrutura.Models.DadosSistema.IsPet)
                AdicionarAbaAnimais(viewModel, service);
            if (Otus.Infraestrutura.Models.DadosSistema.IsHotel)
                AdicionarAbaHospedagens(viewModel, service);
            // The appointments tab is added for every person, whatever their roles.
            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new AgendamentosViewModel(viewModel.PessoaDto, service, navegarAgenda)) });
            if (!Otus.Infraestrutura.Models.DadosSistema.IsPet)
                AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new ObjetosViewModel(viewModel.Dto, viewModel.PessoaDto, service, navegarObjeto)) });
        }

        private void AdicionarAbasFinanceiro(PessoasOutrasInformacoesViewModel viewModel, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, ISessao sessao, NavigationBase navigation)
        {
            _receberViewModel = new ReceberViewModel(viewModel.PessoaDto, service, navegarFichaQuitar, sessao, navigation);
            _pagarViewModel = new PagarViewModel(viewModel.PessoaDto, service, navegarFichaQuitar, sessao, navigation);
            // Three tabs: the financial summary, then receivables, then payables. Both installment
            // view models share the same navegarFichaQuitar callback, session and navigation.
            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new FinanceiroViewModel(viewModel.Dto, viewModel.PessoaDto)), new InformacaoAbaViewModel(_receberViewModel), new InformacaoAbaViewModel(_pagarViewModel) });
        }

        private void AdicionarAbasClienteFornecedor(PessoasOutrasInformacoesViewModel viewModel, IWService service)
        {
            // ClienteDtoNull and FornecedorDtoNull mark an absent role, so these tabs are skipped
            // only when the person is neither a customer nor a supplier.
            if (HelperObject.Is<ClienteDtoNull>(viewModel.PessoaDto.Cliente) && HelperObject.Is<FornecedorDtoNull>(viewModel.PessoaDto.Fornecedor))
                return;

            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new HistoricoMovimentacaoViewModel(viewModel.PessoaDto, service)), new InformacaoAbaViewModel(new MovimentacaoAcumuladaProdutoViewModel(viewModel.Dto, viewModel.PessoaDto)) });
        }

        private void AdicionarAbasVendedor(PessoasOutrasInformacoesViewModel viewModel, IWService service)
        {
            // Seller history and product tabs appear only when the person's individual data flags
            // them as a seller.
            if (!viewModel.PessoaDto.Fisica.Vendedor.IsVendedor)
                return;

            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new HistoricoMovimentacaoVendedorViewModel(viewModel.PessoaDto, service)), new InformacaoAbaViewModel(new ProdutosVendedorViewModel(viewModel.PessoaDto, service)) });
        }

        private void AdicionarAbasTecnico(PessoasOutrasInformacoesViewModel viewModel, IWService service)
        {
            // Technician history and service tabs appear only when the person is flagged as a
            // technician.
            if (!viewModel.PessoaDto.Fisica.Tecnico.IsTecnico)
                return;

            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new HistoricoMovimentacaoTecnicoViewModel(viewModel.PessoaDto, service)), new InformacaoAbaViewModel(new ServicosTecnicoViewModel(viewModel.PessoaDto, service)) });
        }

        private void AdicionarAbasContrato(PessoasOutrasInformacoesViewModel viewModel, IWService service)
        {
            // Contracts need the customer role; a person who is only a supplier gets no contracts
            // tab.
            if (HelperObject.Is<ClienteDtoNull>(viewModel.PessoaDto.Cliente))
                return;

            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new ContratosViewModel(viewModel.PessoaDto, service)) });
        }

        private void AdicionarAbaComissao(PessoasOutrasInformacoesViewModel viewModel, IWService service)
        {
            // One commission tab is added if the person is a seller, a technician or both, so
            // being both still yields a single tab.
            if (!viewModel.PessoaDto.Fisica.Vendedor.IsVendedor && !viewModel.PessoaDto.Fisica.Tecnico.IsTecnico)
                return;

            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new HistoricoComissaoViewModel(viewModel.PessoaDto, service)) });
        }

        private void AdicionarAbaAnimais(PessoasOutrasInformacoesViewModel viewModel, IWService service)
        {
            // Same condition as the customer/supplier tabs: skipped only when both roles are
            // absent.
            if (HelperObject.Is<ClienteDtoNull>(viewModel.PessoaDto.Cliente) && HelperObject.Is<FornecedorDtoNull>(viewModel.PessoaDto.Fornecedor))
                return;

            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new AnimaisViewModel(viewModel.Dto, viewModel.PessoaDto, service)) });
        }

        private void AdicionarAbaHospedagens(PessoasOutrasInformacoesViewModel viewModel, IWService service)
        {
            // Stays need the customer role, in addition to the hotel flag checked by the
            // constructor.
            if (HelperObject.Is<ClienteDtoNull>(viewModel.PessoaDto.Cliente))
                return;

            AdicionarProjetarAbas(new IAbaViewModelBase[] { new InformacaoAbaViewModel(new HospedagensViewModel(viewModel.PessoaDto, service)) });
        }

        /// <summary>
        /// Called after installments are settled, so that the open receivable and payable lists
        /// reflect the change without a new search.
        /// </summary>
        public void OnParcelasQuitadas(IEnumerable<PagamentoRecebimentoDto> parcelasQuitadas)
        {
            // ToListEmptyWhenNull turns null into an empty list, so both null and empty input
            // return without touching either view model.
            if (!HelperIEnumerable.ToListEmptyWhenNull(parcelasQuitadas).Any())
                return;

            // Both lists receive the same full collection; nothing here splits the installments
            // between payables and receivables.
            _pagarViewModel.AtualizarLista(parcelasQuitadas);
            _receberViewModel.AtualizarLista(parcelasQuitadas);
        }
    }
}
