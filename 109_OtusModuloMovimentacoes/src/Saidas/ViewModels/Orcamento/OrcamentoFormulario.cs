/*
 * Builds the form for an OrcamentoViewModel movement with product-and-service totals, on
 * MovimentacaoSaidaFormulario rather than the transport base DavFormulario uses. Besides
 * registering its tabs, it reacts when the customer changes. It copies that customer's payment
 * method into the header, but only while the record is still unnumbered.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.Orcamento
{
    public class OrcamentoFormulario : MovimentacaoSaidaFormulario<OrcamentoViewModel, DocumentoAuxiliarTotalizacaoProdutoServicoViewModel>
    {
        public OrcamentoFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService,
                               Action<String, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
                               Action<ISelecaoCommandParameter, Action> navegarEstoque, NavigationBase navegarView)
            : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
        {
            // Four tabs are registered, with no payment tab: header, items, totals, and additional
            // data built from the DTO.
            this.AdicionarProjetarAbas(new CabecalhoAbaViewModel(this.PrincipalViewModel),
                                      new ItensAbaViewModel(this.ItensViewModel),
                                      new TotalizacaoAbaViewModel(this.TotalizacaoViewModel),
                                      new DadosAdicionaisAbaViewModel(new ObservacaoDocumentoAuxiliarViewModel(this.Dto)));
        }

        public override void PrincipalViewModelOnAlterouPessoaEvent(object sender, PessoaDto pessoaDto)
        {
            // The base handling runs first, so the payment method assignment below is applied
            // after it.
            base.PrincipalViewModelOnAlterouPessoaEvent(sender, pessoaDto);

            // The copy happens only when the customer's FormaPagamento is not a
            // FormaPagamentoDtoNull and the DTO number is still zero. For example, choosing a
            // customer on a record that already has a number leaves its payment method as it was.
            if (pessoaDto.Cliente.FormaPagamento.IsNot<FormaPagamentoDtoNull>() && this.Dto.IsNumeroZerado())
            {
                PrincipalViewModel.FormaPagamento = pessoaDto.Cliente.FormaPagamento;
            }
        }
    }
}
