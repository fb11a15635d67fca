/*
 * View model behind the notification-option tab. When projected, it copies the DTO collection into
 * an editable Lista. The Texto and MostrarQuantidade fields feed an add command that appends a new
 * DTO and clears both fields. Removal takes the command parameter and removes it on the main
 * thread. On save, AtualizarDto replaces the target with the list's current items, and Dispose
 * releases the list before the base.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Windows.Input;

namespace Otus.Modulo.OpcoesNotificacao.ViewModels
{
    public class OpcaoNotificacaoViewModel : ViewModelDtoBase<IEnumerable<OpcaoNotificacaoDto>>, IViewModelPrincipal
    {
        #region Construtor

        /// <summary>
        /// No commands are created here, so both command properties stay null on such an instance.
        /// </summary>
        public OpcaoNotificacaoViewModel(): base()
        {
        }

        public OpcaoNotificacaoViewModel(IEnumerable<OpcaoNotificacaoDto> dto) : base(dto)
        {
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
            RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
        }

        #endregion

        #region Propriedades

        public string Texto
        {
            get { return GetProperty(() => Texto); }
            set { SetProperty(() => Texto, value); }
        }

        public bool MostrarQuantidade
        {
            get { return GetProperty(() => MostrarQuantidade); }
            set { SetProperty(() => MostrarQuantidade, value); }
        }

        /// <summary>
        /// Created only in ProjectedAsViewModel; AtualizarDto and Dispose rely on it existing.
        /// </summary>
        public Lista<OpcaoNotificacaoDto> Lista { get; set; }

        /// <summary>
        /// Flipped rather than set after an add, so each add produces a change that a binding sees.
        /// </summary>
        public bool FocoTexto
        {
            get { return GetProperty(() => FocoTexto); }
            set { SetProperty(() => FocoTexto, value); }
        }
        #endregion

        #region Metodos

        public override void ProjectedAsViewModel()
        {
            Lista = new Lista<OpcaoNotificacaoDto>();
            Lista.Adicionar(Dto);
            Lista.PosicionarNoPrimeiro();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Leaves dto untouched when the cast yields null, meaning it is null or not such a
            // collection.
            if (HelperObject.IsNull(dto as IEnumerable<OpcaoNotificacaoDto>))
                return;

            // Through ref, the caller's collection is replaced by the list's items, so adds and
            // removals reach the saved DTOs.
            dto = (T)((object)Lista.Itens);
        }

        #endregion

        #region Commands

        public DelegateCommand AdicionarItemCommand { get; set; }
        public ICommand RemoverItemCommand { get; set; }
        #endregion

        #region Private
        private void AdicionarItem()
        {
            OpcaoNotificacaoDto novo = new OpcaoNotificacaoDto
            {
                Texto = Texto,
                MostrarQuantidade = MostrarQuantidade
            };

            Lista.Adicionar(novo);

            Texto = string.Empty;
            MostrarQuantidade = false;

            // Ativa o foco no campo de texto
            DormirAsync(100, (obj) => FocoTexto = !FocoTexto);
        }

        private bool PodeAdicionarItem()
        {
            // Empty or null text cannot be added; MostrarQuantidade is not required.
            return !string.IsNullOrEmpty(Texto);
        }

        private void RemoverItem(object obj)
        {
            OpcaoNotificacaoDto item = obj as OpcaoNotificacaoDto;

            ThreadPrincipal.Executar(() =>
            {
                Lista.Remover(item);
            });
        }

        private bool PodeRemoverItem(object obj)
        {
            // Ensures the as-cast in RemoverItem gets a DTO.
            return obj is OpcaoNotificacaoDto;
        }

        public override void Dispose()
        {
            Lista.Dispose();

            base.Dispose();
        }
        #endregion

        #region Interfaces

        public IFormulario CriarFormulario()
        {
            return new OpcaoNotificacaoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Opções de notificação";
        }

        public string ToTituloFicha()
        {
            return "Opção de notificação";
        }

        /// <summary>
        /// This tab never reports itself invalid.
        /// </summary>
        public override bool Valido => true;

        #endregion
    }
}
