/*
 * Keeps the list of movements this movement references, and checks that the list meets the rule
 * that a movement must have references. A two-entry list of movement types (Entrada and Saida) is
 * observed. Each change of the selected type rebuilds the command parameter that validates, then
 * references, the movements the user picks. The list of referenced movements is created only in
 * ProjectedAsViewModel, so that method must run before the list is used, removed from or disposed.
 * Changes to the list, to the validation flag, or to item keys are pushed out as Valido/Pendencies
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class MovimentacoesReferenciadaViewModel : ViewModelDtoBase<MovimentacaoDto>, IViewModelMovimentacaoReferenciada
    {
        /// <summary>
        /// Callbacks supplied by the owner; they receive the movements the user selected for the
        /// current type.
        /// </summary>
        private readonly Action<IEnumerable<MovimentacaoBaseDto>> _referenciarMovimentacoes;
        private readonly Action<IEnumerable<MovimentacaoBaseDto>> _validarMovimentacoesSelecionadasParaReferenciar;
        /// <summary>
        /// When false, a movement passes validation even with no references.
        /// </summary>
        private bool _validarExistenciaDeMovimentacaoReferenciada;
        /// <summary>
        /// Subscription to selected-type changes, released in Dispose.
        /// </summary>
        private readonly IDisposable _disposable;
        public MovimentacoesReferenciadaViewModel(MovimentacaoDto dto
        , Action<IEnumerable<MovimentacaoBaseDto>> referenciarMovimentacoes
        , Action<IEnumerable<MovimentacaoBaseDto>> validarMovimentacoesSelecionadasParaReferenciar)
        : base(dto)
        {
            this._referenciarMovimentacoes = referenciarMovimentacoes;
            this._validarMovimentacoesSelecionadasParaReferenciar = validarMovimentacoesSelecionadasParaReferenciar;

            this.RemoverMovimentacaoReferenciadaCommand = new DelegateCommand<object>(RemoverMovimentacaoReferenciada);
            this.TiposMovimentacao = new Lista<ItemTipoMovimentacaoReferenciada>();

            // Subscribed before the types are added and positioned; every later change of selected
            // type replaces MovimentacaoCommandParameter for that type.
            this._disposable = this.TiposMovimentacao.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                MovimentacaoCommandParameter = CriarMovimentacaoSelecaoCommand(x, _referenciarMovimentacoes, _validarMovimentacoesSelecionadasParaReferenciar);
            });

            this.TiposMovimentacao.Adicionar(new Entrada(), new Saida());
            // Preselects the opposite direction. A Saida movement selects the Entrada type, and an
            // Entrada movement selects Saida. If the movement is neither, the predicate matches no
            // type.
            this.TiposMovimentacao.Posicionar(x => (this.Dto.Saida && x is Entrada) || (this.Dto.Entrada && x is Saida));
        }

        /// <summary>
        /// Validity depends on this flag, so Valido is raised again right away.
        /// </summary>
        public void SetarValidarMovimentaçõesReferenciadas(bool validarExistenciaDeMovimentacaoReferenciada)
        {
            _validarExistenciaDeMovimentacaoReferenciada = validarExistenciaDeMovimentacaoReferenciada;
            RaisePropertyChanged(() => Valido);
        }

        public SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>> MovimentacaoCommandParameter
        {
            get { return GetProperty(() => MovimentacaoCommandParameter); }
            set { SetProperty(() => MovimentacaoCommandParameter, value); }
        }

        public Lista<ItemTipoMovimentacaoReferenciada> TiposMovimentacao { get; set; }

        /// <summary>
        /// The parameter pairs the type's ListaView with a callback. Validation runs first. If it
        /// throws, referencing is skipped and the exception message is shown in a dialog instead of
        /// propagating.
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>> CriarMovimentacaoSelecaoCommand(ItemTipoMovimentacaoReferenciada tipoMovimentacao
        , Action<IEnumerable<MovimentacaoBaseDto>> referenciarMovimentacoes
        , Action<IEnumerable<MovimentacaoBaseDto>> validarMovimentacoesSelecionadasParaReferenciar)
        {
            return new SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>>(tipoMovimentacao.ListaView, movimentacoes =>
            {
                try
                {
                    validarMovimentacoesSelecionadasParaReferenciar(movimentacoes);
                    referenciarMovimentacoes(movimentacoes);
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
                }
            });
        }

        private void RemoverMovimentacaoReferenciada(object obj)
        {
            var movimentacaoReferenciada = obj as MovimentacaoReferenciadaDto;
            MovimentacoesReferenciada.Remover(movimentacaoReferenciada);
        }

        public Lista<MovimentacaoReferenciadaDto> MovimentacoesReferenciada
        {
            get { return GetProperty(() => MovimentacoesReferenciada); }
            set { SetProperty(() => MovimentacoesReferenciada, value); }
        }
        public ICommand<object> RemoverMovimentacaoReferenciadaCommand { get; set; }
        public virtual string Subtitulo => "Movimentações referenciadas";
        /// <summary>
        /// Replaces the whole current list with the DTO's references, rather than merging them,
        /// then re-raises Valido.
        /// </summary>
        public virtual void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            MovimentacoesReferenciada.Limpar();
            MovimentacoesReferenciada.Adicionar(dto.MovimentacoesReferenciadas);
            RaisePropertyChanged(() => Valido);
        }

        /// <summary>
        /// Builds the list from the DTO and hooks its change event, so that adding or removing a
        /// reference re-raises Valido.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            MovimentacoesReferenciada = new Lista<MovimentacaoReferenciadaDto>();
            MovimentacoesReferenciada.Adicionar(base.Dto.MovimentacoesReferenciadas);
            MovimentacoesReferenciada.AlterouEvent += MovimentacoesReferenciadaOnAlterouEvent;
        }

        private void MovimentacoesReferenciadaOnAlterouEvent(object sender, IEnumerable<MovimentacaoReferenciadaDto> movimentacaoReferenciadaDtos)
        {
            RaisePropertyChanged(() => Valido);
        }

        /// <summary>
        /// Writes the current referenced items back to the DTO before the base class copies the
        /// remaining fields. Non-MovimentacaoDto targets are ignored.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;
            if (HelperObject.IsNull(movimentacaoDto)) return;
            movimentacaoDto.MovimentacoesReferenciadas = MovimentacoesReferenciada.Itens;
            base.AtualizarDto(ref movimentacaoDto);
        }

        /// <summary>
        /// Fails only when the check is on, there are no referenced movements, and no active item
        /// carries a referenced DFe key. Example: flag on, list empty, one non-cancelled item with
        /// a key gives true.
        /// </summary>
        private bool _movimentacoesReferenciadasValidas
        {
            get
            {
                if (_validarExistenciaDeMovimentacaoReferenciada)
                {
                    // A null list makes the lifted comparison false, so it counts the same as zero
                    // references.
                    if (!(MovimentacoesReferenciada?.Numero > 0) && !AlgumItemComChaveAcessoDfeReferenciado)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Cancelled items are ignored, and so are items whose key is null or empty.
        /// </summary>
        protected bool AlgumItemComChaveAcessoDfeReferenciado => Dto.Itens.Any(item => !item.Cancelado && !HelperString.IsNullOrEmpty(item.ChaveAcessoDfeReferenciado));

        public virtual void RevalidarMovimentacoesReferenciadas()
        {
            this.RaisePropertiesChanged(() => Valido, () => Pendencies);
        }

        /// <summary>
        /// Item-level DFe references take precedence: when any exist, the header-level references
        /// are cleared. The user is warned only if something was actually removed.
        /// </summary>
        public void RemoverChavesReferenciadasQuandoHouverItemComDfeReferenciado()
        {
            if(!AlgumItemComChaveAcessoDfeReferenciado) return;

            var movimentacoesReferenciadasRemovidas = RemoverMovimentacoesReferenciadas();
            var chavesReferenciadasRemovidas = RemoverChavesReferenciadasDoCabecalho();

            if (movimentacoesReferenciadasRemovidas || chavesReferenciadasRemovidas)
                DialogoFactory.MostrarDialogoConfirma(
                    "Foram identificados documentos referenciados na nota fiscal e nos itens. Para atender à regra de validação 1010 da NF-e, os documentos referenciados informados na guia 'Informações Gerais' serão removidos, mantendo-se apenas os referenciamentos realizados nos itens.");
        }

        private bool RemoverMovimentacoesReferenciadas()
        {
            // Removal iterates this separate list rather than the live Itens being modified.
            var movimentacoesReferenciadas = MovimentacoesReferenciada?.Itens.ToListEmptyWhenNull();

            if (movimentacoesReferenciadas == null || !movimentacoesReferenciadas.Any())
                return false;

            foreach (var movimentacoesReferenciada in movimentacoesReferenciadas)
            {
                MovimentacoesReferenciada.Remover(movimentacoesReferenciada);
            }

            return true;
        }

        /// <summary>
        /// The base version removes nothing and reports false; derived view models that hold header
        /// keys override it.
        /// </summary>
        protected virtual bool RemoverChavesReferenciadasDoCabecalho()
        {
            return false;
        }

        public void PrincipalViewModelOnAlterouFinalidadeEmissao()
        {
            // For any other finality the current type selection is left unchanged.
            if (Dto.FinalidadeEmissaoNfe.Codigo == 4 /*Devolucao*/)
            {
                TiposMovimentacao.Posicionar(x => (Dto.Saida && x is Entrada) || (Dto.Entrada && x is Saida));
            }
        }

        public override bool Valido => base.Valido && _movimentacoesReferenciadasValidas;
        /// <summary>
        /// Adds the missing-references message under the same condition that makes Valido false.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                var pendencies = base.Pendencies.ToListEmptyWhenNull();
                if (!_movimentacoesReferenciadasValidas)
                {
                    pendencies.Add("Não existem movimentações referenciadas.");
                }
                return pendencies.ToArray();
            }
        }

        /// <summary>
        /// Unsubscribes from the list before disposing it, so no further Valido notifications come
        /// from it.
        /// </summary>
        public override void Dispose()
        {
            _disposable.Dispose();
            MovimentacoesReferenciada.AlterouEvent -= MovimentacoesReferenciadaOnAlterouEvent;
            MovimentacoesReferenciada.Dispose();
            TiposMovimentacao.Dispose();
            base.Dispose();
        }
    }
}
