/*
 * Abstract base for entry-movement forms tied to a fiscal document. It adds three things to the
 * shared movement form: a payment view model, a transport tab that is shown or hidden by freight
 * modality, and importing of referenced movements. The constructor subscribes to the principal
 * view model's property changes, and Dispose unsubscribes. Payment totals are recomputed after the
 * base class handles an item-list change or a calculated movement, so they follow the item totals.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels
{
    public abstract class MovimentacaoEntradaDocumentoFiscalFormulario<TPrincipalViewModel, TTotalizacaoViewModel, TTransporteViewModel> :
        MovimentacaoFormulario<IMovimentacaoEntradaModuleService, TPrincipalViewModel, ItensMovimentacaoEntradaViewModel, TTotalizacaoViewModel>
        where TPrincipalViewModel : MovimentacaoViewModel
        where TTotalizacaoViewModel : DocumentoAuxiliarTotalizacaoViewModel
        where TTransporteViewModel : TransporteViewModel
    {
        /// <summary>
        /// Kept so that ReferenciarMovimentacoes can open the entry module service channel.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Holds the result of the last successful import. It is null until one succeeds, and a
        /// failed import leaves the previous value in place.
        /// </summary>
        protected MovimentacaoDto DtoAtualizado;
        protected PagamentoViewModel PagamentoViewModel;

        protected MovimentacaoEntradaDocumentoFiscalFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ISelecaoCommandParameter, Action> navegarEstoque, NavigationBase navegarView)
            : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
        {
            _service = service;
            PrincipalViewModel.PropertyChanged += PrincipalViewModelOnPropertyChanged;

            // Built on the same Dto as the form, after the PropertyChanged subscription.
            PagamentoViewModel = new PagamentoViewModel(Dto, PermitirUsarValeTrocaAcimaCreditoCliente);
        }
        public override void PrincipalViewModelOnAlterouPessoaEvent(object sender, MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto pessoaDto)
        {
            base.PrincipalViewModelOnAlterouPessoaEvent(sender, pessoaDto);

            // The payment form is only set when the supplier has a real payment form and not the
            // null object. Otherwise the current selection stays.
            if (pessoaDto.Fornecedor.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
                PagamentoViewModel.SetarFormaPagamento(pessoaDto.Fornecedor.FormaPagamento.Id);
        }

        protected override ItensMovimentacaoEntradaViewModel CriarItensViewModel()
        {
            return new ItensMovimentacaoEntradaViewModel(Dto, PesquisarProdutoServico, CriarItem, ObterItemCalculado, NavegarEstoque, ObterMovimentacaoCalculada);
        }

        protected override void ItensViewModelOnListaAlteradaEvent(object sender, EventArgs e)
        {
            base.ItensViewModelOnListaAlteradaEvent(sender, e);

            PagamentoViewModel.Totalizar();
        }

        /// <summary>
        /// Only ModalidadeFrete changes matter here, and the code is read from Dto rather than from
        /// the sender.
        /// </summary>
        protected virtual void PrincipalViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(Dto.ModalidadeFrete)))
                return;

            // A code of 9 removes the transport tab. Any other code adds or recreates it.
            if (9 != Dto.ModalidadeFrete.Codigo)
                AdicionarAbaTransporte();
            else
                RemoverAbaTransporte();
        }

        private void AdicionarAbaTransporte()
        {
            // Removing first keeps at most one transport tab.
            RemoverAbaTransporte();
            // TTransporteViewModel needs a public constructor that accepts the Dto. Without one,
            // Activator.CreateInstance throws.
            var transporteAbaViewModel = new TransporteAbaViewModel(Activator.CreateInstance(typeof(TTransporteViewModel), Dto) as TTransporteViewModel);
            transporteAbaViewModel.ViewModel.ProjectedAsViewModel();
            InserirAba(transporteAbaViewModel, true);
        }

        private void RemoverAbaTransporte()
        {
            // Removes the first transport tab found. When there is none, FirstOrDefault hands null
            // to RemoverAba.
            RemoverAba(Abas.FirstOrDefault(x => x is TransporteAbaViewModel));
        }

        public override void OnObterMovimentacaoCalculada()
        {
            base.OnObterMovimentacaoCalculada();

            PagamentoViewModel.Totalizar();
        }

        /// <summary>
        ///     Metodo utilizado para diferenciar o caminho de atualização de informações da nota de entrada.
        /// </summary>
        /// <param name="movimentacoes">movimentações selecionadas para atualização do dtoCadastrado.</param>
        protected virtual async Task ReferenciarMovimentacoes(System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoBaseDto> movimentacoes)
        {
            try
            {
                // Sends the form's current state as a DTO, together with the ids of the selected
                // movements. The service returns the updated DTO.
                DtoAtualizado = await _service.Canal<IMovimentacaoEntradaModuleService, Task<MovimentacaoDto>>(service => service.ImportarMovimentacoesParaDto(ToDto<MovimentacaoDto>(), 
                    movimentacoes.Select(x => x.Id).ToArray()));

                // Every tab whose view model implements the referenced-movement interface receives
                // the same updated DTO.
                foreach (var aba in Abas.Where(a => a.ViewModel.Is<IViewModelMovimentacaoReferenciada>()))
                    aba.ViewModel.To<IViewModelMovimentacaoReferenciada>().SetarInformacoesMovimentacoesReferenciada(DtoAtualizado);
            }
            catch (Exception e)
            {
                // Failures are shown instead of propagated. If the import fails, no tab is
                // updated.
                e.ShowLastException("", false, false);
            }
        }

        public override void Dispose()
        {
            // Unsubscribes before base disposal so the principal view model no longer calls into
            // this form.
            PrincipalViewModel.PropertyChanged -= PrincipalViewModelOnPropertyChanged;
            base.Dispose();
        }
    }
}
