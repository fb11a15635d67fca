/*
 * Builds the form for a DavViewModel movement. It uses product totals and transport volumes, which
 * it picks through the base's generic arguments. The constructor hands the DTO, the services and
 * the search and navigation callbacks to MovimentacaoSaidaTransporteFormulario, then registers the
 * form's tabs.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.Dav
{
    public class DavFormulario : MovimentacaoSaidaTransporteFormulario<DavViewModel, DocumentoAuxiliarTotalizacaoProdutoViewModel, TransporteVolumesViewModel>
    {
        public DavFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService,
                               Action<String, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
                               Action<ISelecaoCommandParameter, Action> navegarEstoque, NavigationBase navegarView)
            : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
        {
            // The base constructor has already run, so the view models wrapped here are read after
            // it. Tabs are passed in this order: header, items, totals, payment, then additional
            // data built from the DTO. OrcamentoFormulario has no payment tab.
            this.AdicionarProjetarAbas(new CabecalhoAbaViewModel(this.PrincipalViewModel),
                                       new ItensAbaViewModel(this.ItensViewModel),
                                       new TotalizacaoAbaViewModel(this.TotalizacaoViewModel),
                                       new PagamentoAbaViewModel(PagamentoViewModel),
                                       new DadosAdicionaisAbaViewModel(new ObservacaoDocumentoAuxiliarViewModel(this.Dto)));
        }
    }
}
