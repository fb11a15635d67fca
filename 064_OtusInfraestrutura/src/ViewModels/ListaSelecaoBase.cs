/*
 * Implements selection lists: a caller navigates here with parameters, the user picks an item, and
 * the chosen DTO goes back through a callback before the view closes. OnParametroInformado,
 * subscribed in the constructor, reads the callbacks, an initial DTO, a validator and a flag that
 * turns off the active check, then switches the items to listing. Selecionar fetches the selected
 * DTO, checks it, hands it to the callback and closes the view. The three-parameter subclass first
 * checks module permission and closes the view when viewing is not allowed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Regions;


namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaSelecaoBase<TDto, TViewModel> : ListaBase<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, IViewModelBase, new()
    {
        /// <summary>
        /// Both callbacks come from navigation parameters; either may stay null, and then the
        /// matching InvocarCallback does nothing.
        /// </summary>
        private SelecaoNavigateParameterCallBack<TDto> _selecaoNavigateParameterCallBack;
        private SelecaoNavigateParameterCallBack<IEnumerable<TDto>> _selecaoNavigateParameterCallBackLista;
        /// <summary>
        /// Optional check on the picked DTO; when it is null, every item is accepted.
        /// </summary>
        protected ValidateParameter<TDto> ValidateParameter;
        /// <summary>
        /// False by default, so the active check runs unless the caller passes NaoValidarAtivo as
        /// true.
        /// </summary>
        protected bool _naoValidarAtivo;

        protected ListaSelecaoBase()
        {
            // PodeSelecionar enables the command only in navigation state with a valid selection.
            SelecionarCommand = new AsyncCommand(Selecionar, PodeSelecionar);
            ParametroInformado += OnParametroInformado;
        }

        protected virtual async Task Selecionar()
        {
            try
            {
                var itemSelecionado = await ObterDtoItemSelecionado();

                // ValidarAtivo throws on an inactive item; the catch below shows the message and
                // the view stays open.
                if(!_naoValidarAtivo)
                {
                    ValidarAtivo(itemSelecionado);
                }

                // A false validator result returns quietly: no callback runs and the view stays
                // open.
                if (!ValidarItemSelecionado(itemSelecionado))
                {
                    return;
                }

                // The callback runs before FecharView, so the caller already has the DTO when the
                // view closes.
                ProcessarParametroRetornadoCustom(itemSelecionado);

                FecharView();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        protected virtual void ProcessarParametroRetornadoCustom(TDto itemSelecionado)
        {
            InvocarCallback(itemSelecionado);
        }

        protected virtual void ProcessarParametroRetornadoCustom(IEnumerable<TDto> itensSelecionados)
        {
            InvocarCallback(itensSelecionados);
        }

        protected void ValidarAtivo(TDto dto)
        {
            // For an EntityDto the entity's own Ativo is checked; for ProdutoServicoEmpresaDto the
            // flag comes from its ProdutoServico.
            if(HelperObject.Is<EntityDto>(dto) && HelperObject.To<EntityDto>(dto).Ativo == false)
            {
                throw new Exception("Selecione um cadastro ativo!");
            }

            if(HelperObject.Is<ProdutoServicoEmpresaDto>(dto) && HelperObject.To<ProdutoServicoEmpresaDto>(dto).ProdutoServico.Ativo == false)
            {
                throw new Exception("Selecione um cadastro ativo!");
            }
        }

        private void InvocarCallback(TDto dto)
        {
            _selecaoNavigateParameterCallBack?.CallBack(dto);
        }

        private void InvocarCallback(IEnumerable<TDto> dtos)
        {
            _selecaoNavigateParameterCallBackLista?.CallBack(dtos);
        }

        /// <summary>
        /// Virtual, so a derived list can fetch the DTO another way; this version reads it from
        /// Itens on a task.
        /// </summary>
        protected virtual Task<TDto> ObterDtoItemSelecionado() =>
            Task.Factory.StartNew(() => Itens.ObterDtoItemSelecionado());

        /// <summary>
        /// Both enabling and SelecionarVisivel need the state to be StateView&lt;Navegacao&gt;; a
        /// null Estado makes both false.
        /// </summary>
        protected virtual bool PodeSelecionar() =>
            Estado?.VerificarEstado() is StateView<Navegacao> && this.Itens.SelecionadoValido;

        public bool SelecionarVisivel => Estado?.VerificarEstado() is StateView<Navegacao>;

        /// <summary>
        /// With no validator the result is true; otherwise the result of Execute decides.
        /// </summary>
        protected bool ValidarItemSelecionado(TDto itemSelecionado) => 
            ValidateParameter?.Execute(itemSelecionado) ?? true; 

        protected virtual void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Each parameter is looked up by its type name. A missing or mistyped entry becomes
            // null and clears the field it feeds, so each navigation replaces the previous
            // settings.
            ProcessarParametroInformadoCustomCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<TDto>).Name] as SelecaoNavigateParameterCallBack<TDto>);
            ProcessarParametroInformadoCustomCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<TDto>>).Name] as SelecaoNavigateParameterCallBack<IEnumerable<TDto>>);
            ProcessarParametroInformadoDto(navigationParameters[typeof(TDto).Name] as TDto);
            ProcessarParametroValidacaoDto(navigationParameters[typeof(ValidateParameter<TDto>).Name] as ValidateParameter<TDto>);
            // A ValidateParameterPessoa under its own key is used only when no plain
            // ValidateParameter was given.
            if(HelperObject.IsNull(ValidateParameter))
            {
                ProcessarParametroValidacaoDto(navigationParameters[typeof(ValidateParameterPessoa<TDto>).Name] as ValidateParameterPessoa<TDto>);
            }
            ProcessarParametroValidacaoDto(navigationParameters);

            // The state changes to listing only after all parameters are stored.
            Itens.Estado.AlterarListagem();
        }

        private void ProcessarParametroValidacaoDto(NavigationParameters navigationParameters)
        {
            // Any value other than a bool under NaoValidarAtivo counts as false.
            _naoValidarAtivo = navigationParameters["NaoValidarAtivo"] as bool? ?? false;
        }

        private void ProcessarParametroInformadoCustomCallBack(SelecaoNavigateParameterCallBack<TDto> selecaoNavigateParameterCallBack)
        {
            _selecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
        }

        private void ProcessarParametroInformadoCustomCallBack(SelecaoNavigateParameterCallBack<IEnumerable<TDto>> selecaoNavigateParameterCallBackLista)
        {
            _selecaoNavigateParameterCallBackLista = selecaoNavigateParameterCallBackLista;
        }

        private void ProcessarParametroInformadoDto(TDto dto)
        {
            Itens.Atualizar(dto);
        }

        private void ProcessarParametroValidacaoDto(ValidateParameter<TDto> validateParameter)
        {
            ValidateParameter = validateParameter;
        }

        public ICommand SelecionarCommand { get; set; }

        /// <summary>
        /// Clears the callbacks and unsubscribes from ParametroInformado before base disposal, so a
        /// disposed list neither reacts to navigation nor calls back.
        /// </summary>
        public override void Dispose()
        {
            _selecaoNavigateParameterCallBack = null;
            _selecaoNavigateParameterCallBackLista = null;
            ParametroInformado -= OnParametroInformado;
            SelecionarCommand = null;
            base.Dispose();
        }
    }

    /// <summary>
    /// Adds the session and a viewing-permission gate for module TModulo.
    /// </summary>
    public abstract class ListaSelecaoBase<TDto, TViewModel, TModulo> : ListaSelecaoBase<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, IViewModelBase, new()
    {
        protected readonly ISessao Sessao;

        protected ListaSelecaoBase(ISessao sessao)
        {
            Sessao = sessao;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var titulo = navigationParameters["Titulo"] as string;

            // Because && binds tighter than ||, the Relatorio flag alone triggers the restore even
            // when the title is empty; otherwise the title must contain "Relatórios".
            if(!HelperString.IsNullOrEmpty(titulo) && titulo.Contains("Relatórios") || navigationParameters["Relatorio"] as bool? == true)
            {
                HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
            }

            // Without viewing permission the view closes, an Erro entry is added to the parameters
            // and a denial dialog is shown. Base processing is skipped, so no callback or
            // validator is stored.
            if (!DadosSistema.VerificarPermissao<TModulo, MelriRa.Infrastructure.Crosscutting.Right.Visualizar>())
            {
                FecharView();
                navigationParameters.Add("Erro", "Acesso negado!");
                DialogoFactory.MostrarDialogoConfirma(MelriRa.Infrastructure.Crosscutting.Resources.Messages.AcessoNegado);
                return;
            }

            base.OnParametroInformado(sender, navigationParameters);
        }
    }
}
