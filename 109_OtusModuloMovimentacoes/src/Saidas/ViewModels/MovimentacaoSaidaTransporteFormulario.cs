/*
 * Adds a transport tab to saída forms and keeps it in step with the freight mode and the chosen
 * person. A ModalidadeFrete change, seen through the PrincipalViewModel PropertyChanged
 * subscription made in the constructor and dropped in Dispose, removes the tab and, unless the
 * mode code is 9, rebuilds it after loading the person's referenced carrier into
 * Dto.Transportadora. A person change does the same rebuild when the mode is not 9 and the client
 * has a carrier reference. Item list changes and recalculation retotalize the transport tab and
 * the payment view model.
 */
using System;
using System.ComponentModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    /// <summary>
    /// TTransporteViewModel is created by reflection with Dto as the only argument, so it needs a
    /// public constructor that accepts the movement DTO.
    /// </summary>
    public abstract class MovimentacaoSaidaTransporteFormulario<TPrincipalViewModel, TTotalizacaoViewModel, TTransporteViewModel> : MovimentacaoSaidaFormulario<TPrincipalViewModel, TTotalizacaoViewModel>
        where TPrincipalViewModel : MovimentacaoViewModel
        where TTotalizacaoViewModel : DocumentoAuxiliarTotalizacaoViewModel
        where TTransporteViewModel : TransporteViewModel
    {
        protected MovimentacaoSaidaTransporteFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ISelecaoCommandParameter, Action> navegarEstoque, NavigationBase navegarView) : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
        {
            // Dispose removes this handler, since the subscription otherwise lets the principal
            // view model keep this form reachable.
            PrincipalViewModel.PropertyChanged += PrincipalViewModelOnPropertyChanged;
        }

        public override void PrincipalViewModelOnAlterouPessoaEvent(object sender, PessoaDto pessoaDto)
        {
            base.PrincipalViewModelOnAlterouPessoaEvent(sender, pessoaDto);
            // Mode code 9 leaves the tab untouched; a PessoaDtoNull person or an empty carrier
            // reference also returns here, keeping the current tab and carrier.
            if (Dto.ModalidadeFrete.Codigo == 9) return;
            if (!HelperObject.IsNot<PessoaDtoNull>(pessoaDto) || HelperString.IsNullOrEmpty(pessoaDto.Cliente.TransportadoraReferencia)) return;
            // Removal comes first because it resets Transportadora to PessoaDtoNull; doing it
            // after the lookup could wipe the carrier just loaded.
            RemoverAbaTransporte();
            ObterPessoaPorId(pessoaDto.Cliente.TransportadoraReferencia, dto => { Dto.Transportadora = dto; });
            AdicionarAbaTransporte();
        }
        protected virtual void PrincipalViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only ModalidadeFrete notifications matter; every other property change is ignored.
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(MovimentacaoDto.ModalidadeFrete))) return;
            if (Dto.ModalidadeFrete.Codigo != 9)
            {
                RemoverAbaTransporte();
                // Unlike the person handler, this branch re-adds the tab even when there is no
                // carrier to load.
                if(HelperObject.IsNot<PessoaDtoNull>(Dto.Pessoa) && !HelperString.IsNullOrEmpty(Dto.Pessoa.Cliente.TransportadoraReferencia))
                    ObterPessoaPorId(Dto.Pessoa.Cliente.TransportadoraReferencia, dto => { Dto.Transportadora = dto; });
                AdicionarAbaTransporte();
            }
            else
            {
                // Removing the tab also clears the carrier, as RemoverAbaTransporte resets
                // Transportadora.
                RemoverAbaTransporte();
            }
        }

        private void AdicionarAbaTransporte()
        {
            var transporteAbaViewModel = new TransporteAbaViewModel(Activator.CreateInstance(typeof(TTransporteViewModel), Dto) as TTransporteViewModel);
            transporteAbaViewModel.ViewModel.ProjectedAsViewModel();
            InserirAba(transporteAbaViewModel);
        }

        private void RemoverAbaTransporte()
        {
            // Only the first transport tab is found; when there is none, Transportadora is left as
            // it is.
            var aba = Abas.FirstOrDefault(x => x is TransporteAbaViewModel);
            if (HelperObject.IsNull(aba)) return;
            Dto.Transportadora = new PessoaDtoNull();
            RemoverAba(aba);
        }

        protected override void ItensViewModelOnListaAlteradaEvent(object sender, EventArgs e)
        {
            base.ItensViewModelOnListaAlteradaEvent(sender, e);
            // Retotalizes the transport tab after the base handling of item changes, and only when
            // that tab is present.
            var aba = Abas.FirstOrDefault(x => x is TransporteAbaViewModel);
            if(HelperObject.IsNull(aba)) return;
            (aba.ViewModel as TTransporteViewModel).Totalizar();
        }

        public override void OnObterMovimentacaoCalculada()
        {
            base.OnObterMovimentacaoCalculada();
            // Payment totals are refreshed after the base recalculation so they reflect the new
            // movement values.
            PagamentoViewModel.Totalizar();
        }

        public override void Dispose()
        {
            PrincipalViewModel.PropertyChanged -= PrincipalViewModelOnPropertyChanged;
            base.Dispose();
        }
    }
}
