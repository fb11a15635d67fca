/*
 * Edits the export details of one item. The user fills in the entry fields, and the add command
 * turns them into a DetalhesExportacaoViewModel in DetalhesExportacao and then clears the fields.
 * ProjectedAsViewModel loads the list from the DTO, and AtualizarDto writes it back as
 * DetalheExportacaoDto values. MostrarCabecalhoLista is computed from the list, so each change to
 * the list raises it by hand.
 */
using System.Linq;
using System.Windows;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Validacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Exportacoes
{
    public class ExportacaoViewModel : ViewModelDtoBase<ItemDto>
    {
        /// <summary>
        /// Holds the export detail rows. It is filled by ProjectedAsViewModel and Adicionar,
        /// emptied row by row through Remover, and read back by AtualizarDto.
        /// </summary>
        public Lista<DetalhesExportacaoViewModel> DetalhesExportacao { get; set; } = new Lista<DetalhesExportacaoViewModel>();

        public ExportacaoViewModel(ItemDto dto)
            : base(dto)
        {
            // Both commands are built here with their can-execute checks, so the view can bind to
            // them as soon as the object exists.
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);

            RemoverCommand = new DelegateCommand<DetalhesExportacaoViewModel>(Remover, PodeRemover);
        }

        #region "REMOVER"

        private bool PodeRemover(DetalhesExportacaoViewModel arg)
        {
            return HelperObject.IsNotNull(arg);
        }

        private void Remover(DetalhesExportacaoViewModel obj)
        {
            DetalhesExportacao.Remover(obj);

            // The list does not notify MostrarCabecalhoLista, so this raise is what collapses the
            // header once the last row is gone.
            RaisePropertyChanged(() => MostrarCabecalhoLista);
        }

        #endregion

        #region "ADICIONAR"

        private bool PodeAdicionar()
        {
            // Because && binds tighter than ||, any NumeroDrawback above zero is enough. Without
            // it, both a positive quantity and a non-empty key are required: drawback 3 gives
            // true, while drawback 0 with quantity 5 and an empty key gives false.
            return NumeroDrawback > 0  || QuantidadeExportacao > 0 && !string.IsNullOrEmpty(ChaveAcessoNfeExportacao);
        }

        private void Adicionar()
        {
            DetalhesExportacao.Adicionar(ObterObjetoParaAdicionar());

            // Runs after the new row has been built from the current field values; clearing first
            // would add a row of zeros.
            LimparCampos();

            RaisePropertyChanged(() => MostrarCabecalhoLista);
        }

        private void LimparCampos()
        {
            NumeroDrawback = 0;
            NumeroRegistroExportacao = 0;
            QuantidadeExportacao = 0;
            ChaveAcessoNfeExportacao = string.Empty;
        }

        /// <summary>
        /// Copies the four entry fields into a new DTO and projects its view model so the row is
        /// ready to show, as rows loaded in ProjectedAsViewModel are.
        /// </summary>
        private DetalhesExportacaoViewModel ObterObjetoParaAdicionar()
        {
            var itemAdicionado = new DetalhesExportacaoViewModel(new DetalheExportacaoDto
            {
                ChaveAcessoNfeExportacao = ChaveAcessoNfeExportacao,
                QuantidadeExportacao = QuantidadeExportacao,
                NumeroRegistroExportacao = NumeroRegistroExportacao,
                NumeroDrawback = NumeroDrawback,
            });

            itemAdicionado.ProjectedAsViewModel();

            return itemAdicionado;
        }

        #endregion

        #region "PROPRIEDADES"

        public int NumeroDrawback
        {
            get { return GetProperty(() => NumeroDrawback); }
            set
            {
                SetProperty(() => NumeroDrawback, value);
            }
        }

        public int NumeroRegistroExportacao
        {
            get { return GetProperty(() => NumeroRegistroExportacao); }
            set
            {
                SetProperty(() => NumeroRegistroExportacao, value);
            }
        }

        public string ChaveAcessoNfeExportacao
        {
            get { return GetProperty(() => ChaveAcessoNfeExportacao); }
            set
            {
                SetProperty(() => ChaveAcessoNfeExportacao, value);
            }
        }

        public decimal QuantidadeExportacao
        {
            get { return GetProperty(() => QuantidadeExportacao); }
            set
            {
                SetProperty(() => QuantidadeExportacao, value);
            }
        }

        public Visibility MostrarCabecalhoLista
        {
            // Visible only when the list exists and has at least one row; a null list or zero rows
            // collapse the header.
            get { return DetalhesExportacao == null || DetalhesExportacao.Numero <= 0 ? Visibility.Collapsed : Visibility.Visible; }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // Clearing first keeps a second projection from duplicating the rows already loaded
            // from the DTO.
            DetalhesExportacao.Limpar();

            DetalhesExportacao.Adicionar(Dto.DetalhesExportacao.Select(d =>
            {
                var item = new DetalhesExportacaoViewModel(d);
                item.ProjectedAsViewModel();

                return item;
            }));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoLocal = dto as ItemDto;
            if (HelperObject.IsNull(dtoLocal))
                return;

            // With zero rows the DTO gets an empty sequence; otherwise it gets each row's ObterDto
            // result, so removed rows drop out of the DTO.
            dtoLocal.DetalhesExportacao = DetalhesExportacao.Numero <= 0
                ? Enumerable.Empty<DetalheExportacaoDto>()
                : (DetalhesExportacao.Itens.Select(x => { return x.ObterDto(); })).ToListEmptyWhenNull();

            // The base update runs after DetalhesExportacao has been assigned and receives the
            // same ItemDto.
            base.AtualizarDto(ref dtoLocal);
        }

        #region "COMMANDS"

        public System.Windows.Input.ICommand AdicionarCommand { get; set; }
        public ICommand<DetalhesExportacaoViewModel> RemoverCommand { get; set; }

        #endregion
    }
}
