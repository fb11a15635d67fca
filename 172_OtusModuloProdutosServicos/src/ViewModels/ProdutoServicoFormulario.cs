/*
 * Builds the tabbed form for a product/service: it creates the main product view model and its
 * tab, then rebuilds the auxiliary tabs each time that view model reports a change of registration
 * type. Which tabs appear depends on the user's permitted roles and on whether the type is a
 * service. The stock tab's selected stock type decides whether the output conversion-factor tab is
 * active. Identifier checks run on a background thread behind a loader, and Dispose releases the
 * stock subscription and the type-change handler.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels {
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Service.CEST;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels.CamposPersonalizado;
    using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
    using Otus.Modulo.ProdutosServicos.ViewModels.CodigosBarrasAlternativos;
    using Otus.Modulo.ProdutosServicos.ViewModels.CondicoesEspecial;
    using Otus.Modulo.ProdutosServicos.ViewModels.Estoques;
    using Otus.Modulo.ProdutosServicos.ViewModels.FatorConversaoSaida;
    using Otus.Modulo.ProdutosServicos.ViewModels.IMendes;
    using Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro;

    public class ProdutoServicoFormulario : FormularioEntity<ProdutoServicoEmpresaDto> {
        private readonly IIMendesClientService _iMendesClientService;
        private readonly ISessao _sessao;
        private readonly IWService _service;
        private readonly ProdutoServicoViewModel _produtoServicoPrincipalViewModel;
        private IDisposable _subscribe;

        public ProdutoServicoFormulario(ProdutoServicoEmpresaDto dto, ISessao sessao, IWService service, 
            ICestService cestService, IIMendesClientService iMendesClientService) : base(dto) {
            _iMendesClientService = iMendesClientService;
            _sessao = sessao;
            _service = service;
            // The main view model receives whether the session's selected company is the head
            // office, and ValidarIdentificadores as its identifier-check callback.
            _produtoServicoPrincipalViewModel = new ProdutoServicoViewModel(Dto, sessao.Perfis.ItemSelecionado.Empresa.IsMatriz, 
                ValidarIdentificadores, cestService, service, iMendesClientService);

            _produtoServicoPrincipalViewModel.AlterouTipoCadastroEvent += ProdutoServicoPrincipalViewModelOnAlterouTipoCadastroEvent;
            AdicionarProjetarAbas(new ProdutoServicoAbaViewModel(_produtoServicoPrincipalViewModel));
        }

        private void ValidarIdentificadores(string identificador)
        {
            // Blank identifiers are skipped, so no loader is shown and no service call is made.
            if (string.IsNullOrWhiteSpace(identificador))
                return;

            LoaderProcessoService.MostrarLoader("Validando identificadores...");
            // A separate thread keeps the UI responsive. Only an exception signals an invalid
            // identifier; its message is shown on the main thread, and the finally block always
            // hides the loader there, whether or not the call succeeds.
            var thread = new Thread(() =>
            {
                try
                {
                    _service.Canal(
                        (IProdutoServicoModuleService service) =>
                            service.ValidarIdentificador(Dto.ProdutoServico.Id, identificador));
                }
                catch (Exception exception)
                {
                    ThreadPrincipal.Executar(() =>
                                             DialogoFactory.MostrarDialogoConfirma(exception.Message, false, HorizontalAlignment.Center));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);

                }
            });
            thread.Start();
        }


        private void ProdutoServicoPrincipalViewModelOnAlterouTipoCadastroEvent(object sender, TipoCadastro tipoCadastro) {
            // A null type leaves the current tabs untouched.
            if (tipoCadastro.IsNull())
                return;

            // Auxiliary tabs from the previous type are removed so they do not pile up on repeated
            // changes. The filtered tabs are copied to a list first, so RemoverAba does not change
            // the sequence being enumerated.
            foreach (var aba in Abas.OfType<AbaAuxiliarViewModelBase>().ToListEmptyWhenNull())
                RemoverAba(aba);

            AdicionarProjetarAbas(tipoCadastro.Abas.ToArray());

            // The custom-fields tab is open to Gerencial, Administrador and
            // AdministradorIndustria, while special conditions below require Administrador or
            // AdministradorIndustria.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)))
                AdicionarProjetarAbas(new PersonalizadoAbaViewModel(new PersonalizadoViewModel(Dto.ProdutoServico.Personalizado)));

            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)))
                AdicionarProjetarAbas(new CondicaoEspecialAbaViewModel(new CondicaoEspecialViewModel(Dto)));

            // Services stop here and get no IMendes, alternative barcode, production environment
            // or conversion-factor tabs.
            if (tipoCadastro.Is<TipoServico>())
                return;

            AdicionarProjetarAbas(new IMendesAbaViewModel(new IMendesViewModel(Dto, _iMendesClientService)));

            AdicionarProjetarAbas(new CodigoBarrasAlternativoAbaViewModel(new CodigoBarrasAlternativoViewModel(Dto, ValidarIdentificadores)));

            AdicionarProjetarAbas(new AmbienteProducaoAbaViewModel(new AmbienteProducaoViewModel(Dto)));

            // The stock tab is expected among the tabs the type just added. The subscription lets
            // later stock-type changes toggle the conversion-factor tab.
            var estoque = Abas.FirstOrDefault(x => x.Is<EstoqueAbaViewModel>()).ViewModel as EstoqueBaseViewModel;
            _subscribe = estoque.TiposEstoque.WhenAlterouItemSelecionado.Subscribe(OnAlterouEstoqueEvent);

            // The conversion-factor tab is added only when the selected stock type's EstoqueDto
            // passes IsExactlyObject and the type is not ProdutoIntermediario.
            if (estoque.TiposEstoque.ItemSelecionado.EstoqueDto.IsExactlyObject() && 
                tipoCadastro.Tipo != TipoProdutoServico.ProdutoIntermediario)
                AdicionarProjetarAbas(new FatorConversaoSaidaAbaViewModel(new FatorConversaoSaidaViewModel(Dto, ValidarIdentificadores)));
        }

        /// <summary>
        /// Without a conversion-factor tab, nothing happens. Otherwise the tab is activated when
        /// the new stock type's EstoqueDto passes IsExactlyObject. If not, the tab is deactivated
        /// and its factors are cleared, so no hidden values remain in the DTO.
        /// </summary>
        protected virtual void OnAlterouEstoqueEvent(TipoEstoque tipoEstoque) {
            var fatorConversaoSaidaParamVM = Abas.FirstOrDefault(x =>
                x.Is<FatorConversaoSaidaAbaViewModel>()).ViewModel as FatorConversaoSaidaViewModel;
            if (fatorConversaoSaidaParamVM.IsNull())
                return;

            if (tipoEstoque.EstoqueDto.IsExactlyObject())
                (Abas.FirstOrDefault(x =>
                x.Is<FatorConversaoSaidaAbaViewModel>()) as IAbaAuxiliarViewModelBase).Ativar();
            else {
                (Abas.FirstOrDefault(x =>
                x.Is<FatorConversaoSaidaAbaViewModel>()) as IAbaAuxiliarViewModelBase).Desativar();
                fatorConversaoSaidaParamVM.FatoresConversaoSaida.Limpar();
            }
        }

        /// <summary>
        /// Drops the stock subscription and detaches the type-change handler before the base
        /// cleanup, so the main view model no longer calls into this form.
        /// </summary>
        public override void Dispose() {
            _subscribe?.Dispose();
            _produtoServicoPrincipalViewModel.AlterouTipoCadastroEvent -= ProdutoServicoPrincipalViewModelOnAlterouTipoCadastroEvent;
            base.Dispose();
        }
    }
}
