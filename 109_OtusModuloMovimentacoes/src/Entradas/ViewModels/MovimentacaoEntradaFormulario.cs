/*
 * Abstract base for entry-movement forms that do not have the fiscal-document extras. It forwards
 * every constructor argument to the shared movement form and only supplies the entry items view
 * model.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using System;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels
{
    public abstract class MovimentacaoEntradaFormulario<TPrincipalViewModel, TTotalizacaoViewModel> :
        MovimentacaoFormulario<IMovimentacaoEntradaModuleService, TPrincipalViewModel, ItensMovimentacaoEntradaViewModel, TTotalizacaoViewModel>
        where TPrincipalViewModel : MovimentacaoViewModel
        where TTotalizacaoViewModel : DocumentoAuxiliarTotalizacaoViewModel
    {

        protected MovimentacaoEntradaFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ISelecaoCommandParameter, Action> navegarEstoque, NavigationBase navegarView)
            : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
        {

        }
        protected override ItensMovimentacaoEntradaViewModel CriarItensViewModel()
        {
            // The items view model is built on the form's Dto with the base callbacks for product
            // search, item creation, item and movement calculation, and stock navigation. The
            // calculated-movement callback is what drives the base totals after item edits.
            return new ItensMovimentacaoEntradaViewModel(Dto, PesquisarProdutoServico, CriarItem, ObterItemCalculado, NavegarEstoque, ObterMovimentacaoCalculada);
        }
    }
}
