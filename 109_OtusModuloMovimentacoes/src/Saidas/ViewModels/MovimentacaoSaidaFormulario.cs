/*
 * Extends the shared movement form for outgoing movements and adds a payment view model that
 * follows the movement's customer and item totals. When the customer changes, the payment model
 * gets the customer, its default payment method and customer defaults, and every item is given the
 * new person. Kit items are built by a remote call. Then, for each stocked product whose stock is
 * not normal, a stock-selection screen opens and is awaited before the item is calculated. At the
 * end the callback receives the calculated items and the DAV is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.EntityBase;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.NotasFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum.Estoques;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Messages;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Messages.Messagebox;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.ViewModels.Utils;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Cfop;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Saidas.Views;
using FormasPagamentoValidations = MelriRa.Infrastructure.Crosscutting.Validation.Financeiro.Formas.FormasPagamentoValidation;
using FormaPagamentoDtoNull = MelriRa.Application.Main.Dto.Financeiros.Formas.FormaPagamentoDtoNull;
using PagamentoViewModel = Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos.PagamentoViewModel;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public abstract class MovimentacaoSaidaFormulario<TPrincipalViewModel, TTotalizacaoViewModel> : MovimentacaoFormulario<IMovimentacaoSaidaModuleService, TPrincipalViewModel, ItensMovimentacaoSaidaViewModel, TTotalizacaoViewModel>
        where TPrincipalViewModel : MovimentacaoViewModel
        where TTotalizacaoViewModel : DocumentoAuxiliarTotalizacaoViewModel
    {
        /// <summary>
        /// Same object passed to the base constructor, kept here so Canal calls can reach other
        /// module services.
        /// </summary>
        protected readonly IWService Service;
        protected readonly PagamentoViewModel PagamentoViewModel;

        protected MovimentacaoSaidaFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ISelecaoCommandParameter, Action> navegarEstoque, NavigationBase navegarView) :
            base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
        {
            Service = service;
            // Built after the base constructor has run, so it binds to the movement Dto set there.
            PagamentoViewModel = new PagamentoViewModel(Dto, PermitirUsarValeTrocaAcimaCreditoCliente);
        }

        public override void PrincipalViewModelOnAlterouPessoaEvent(object sender, PessoaDto pessoaDto)
        {
            // Base handling runs first, then the payment model is brought in line with the new
            // customer.
            base.PrincipalViewModelOnAlterouPessoaEvent(sender, pessoaDto);
            PagamentoViewModel.SetarClienteCorrente(pessoaDto);

            // A customer whose payment method is the null object leaves the current payment method
            // unchanged, but customer defaults are still applied below.
            if (pessoaDto.Cliente.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
            {
                PagamentoViewModel.SetarFormaPagamento(pessoaDto.Cliente.FormaPagamento.Id);
            }

            PagamentoViewModel.PosicionarPadroesDoCliente();

            // Keeps every existing item's person equal to the header's, so items added earlier
            // follow the new customer.
            if (Dto.Itens.Any())
            {
                foreach (var item in Dto.Itens)
                {
                    item.PessoaMovimentacao = pessoaDto;
                }
            }
        }

        protected override ItensMovimentacaoSaidaViewModel CriarItensViewModel()
        {
            // Passes this form's methods as delegates, so kit creation, item calculation,
            // permission checks and person lookups run here for the items view model.
            return new ItensMovimentacaoSaidaViewModel(Dto, PesquisarProdutoServico, CriarItem, CriarItensKit, ObterItemCalculado, NavegarEstoque, PermitirVenderEstoqueSaldoNegativo, PermitirVenderAcimaDoLimiteDeDesconto, ObterMovimentacaoCalculada, ObterPessoas, ObterCustosItem, NavegarView);
        }

        protected AutorizacaoDto PermitirVenderEstoqueSaldoNegativo()
        {
            // Checks the right to sell into negative stock balance for outgoing movements through
            // the shared authentication instance.
            return AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderEstoqueSaldoNegativo>();
        }

        protected override void ItensViewModelOnListaAlteradaEvent(object sender, EventArgs e)
        {
            base.ItensViewModelOnListaAlteradaEvent(sender, e);
            // Payment totals are recomputed after every item list change, so the amount due
            // follows the items.
            PagamentoViewModel.Totalizar();
        }

        /// <summary>
        /// Results go back through callBack, not a returned task, and exceptions are caught below.
        /// </summary>
        protected async void CriarItensKit(KitDto kitDto, decimal quantidade, OperacaoFiscalDto operacaoFiscal, Action<IEnumerable<ItemDto>> callBack, TributacaoEstadualDto tributacaoEstadual, TributacaoFederalDto tributacaoFederal, TributacaoIbsCbsDto tributacaoIbsCbs, bool podeImportarServico, PessoaDto vendedor, PessoaDto tecnico)
        {
            try
            {
                var percentual = default(PercentualDto);

                // The rate stays null unless the state taxation is exactly TributacaoEstadualDto,
                // so a derived type such as a null-object variant passes no rate.
                if (tributacaoEstadual.IsExactlyObject<TributacaoEstadualDto>())
                {
                    percentual = ItensViewModel.ObterPercentual(Dto.Pessoa, true, tributacaoEstadual);
                }

                var percentualReformaTributaria = default(PercentualReformaTributariaDto);

                if (tributacaoIbsCbs.IsExactlyObject<TributacaoIbsCbsDto>())
                {
                    percentualReformaTributaria = ItensViewModel.ObterPercentualReformaTributaria(Dto.Pessoa, true, tributacaoIbsCbs);
                }

                var resultado = await Service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<ItemDto>>>(x => x.CriarItensKitMovimentacao(Dto, kitDto.Id, quantidade, operacaoFiscal, podeImportarServico, percentual, tributacaoFederal, vendedor, tecnico, percentualReformaTributaria));

                // One call fetches the registrations for all returned items, which are then
                // matched by product id.
                var produtosCadastro = Service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(resultado.Select(x => x.ProdutoServicoEmpresaReferencia).ToArray()));

                var itensCalculados = new List<ItemDto>();

                foreach (var itemDto in resultado)
                {
                    var produtoCadastro = produtosCadastro.FirstOrDefault(x => x.ProdutoServico.Id.Equals(itemDto.ProdutoServico.Id));

                    // Only products run this branch, since the service side is the null object,
                    // and only when their stock is not normal.
                    if (produtoCadastro.IsNotNull() && produtoCadastro.ServicoEmpresa.Is<ServicoEmpresaDtoNull>() && !produtoCadastro.ProdutoEmpresa.Estoque.IsNormal)
                    {
                        // Stored in the bindable property so the stock screen can show and edit
                        // it.
                        TipoEstoque = new TipoEstoqueSaidaViewModel(null, produtoCadastro.ProdutoEmpresa.Estoque).ObterTipoEstoque().ViewModelBase;
                        TipoEstoque.ProjectedAsViewModel();

                        // The loop waits until the stock screen calls back. Each item is therefore
                        // handled alone, and the next item does not replace TipoEstoque while it
                        // is still in use.
                        var tcs = new TaskCompletionSource<bool>();
                        NavegarEstoque(TipoEstoque.EstoqueCommandParameter, () =>
                        {
                            // The quantity becomes whatever was chosen on the stock screen, or 0
                            // when TipoEstoque is null.
                            itemDto.Quantidade = TipoEstoque?.Quantidade ?? 0;
                            itemDto.Estoque = TipoEstoque.Dto;
                            tcs.SetResult(true);
                        });

                        await tcs.Task;
                    }

                    // An item is only added when ObterItemCalculado invokes its callback.
                    ObterItemCalculado(itemDto, x => itensCalculados.Add(x));
                }

                callBack(itensCalculados);
                // The DAV is saved with the items as the server returned them, not with the
                // calculated copies.
                SalvarDav(resultado.ToArray());
            }
            catch (Exception exception)
            {
                // Any failure in the chain, remote calls included, is shown to the user and the
                // callback is not invoked.
                HelperException.ShowLastException(exception);
            }
        }

        /// <summary>
        /// Read and written through GetProperty/SetProperty, so the view is notified when the kit
        /// loop replaces it.
        /// </summary>
        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set { SetProperty(() => TipoEstoque, value); }
        }

        public IEnumerable<PessoaDto> ObterPessoas(string filtro)
        {
            // The filter "tecnico" returns active technicians, and any other value, such as
            // "vendedor", returns active sellers. The call blocks on Result.
            return filtro.Equals("tecnico") ? Service.Canal<IPessoaModuleService, Task<IEnumerable<PessoaDto>>>(x => x.ObterPessoasAtivasPorTipoCadastro(MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.Tecnico)).Result : Service.Canal<IPessoaModuleService, Task<IEnumerable<PessoaDto>>>(x => x.ObterPessoasAtivasPorTipoCadastro(MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.Vendedor)).Result;
        }
    }
}
