/*
 * Edits the number, model, series and access key of a fiscal document held in a MovimentacaoDto.
 * ProjectedAsViewModel loads these fields from the DTO and listens to the model list. Each change
 * of the selected model is written to the DTO and to a static field, and ChaveAcesso is re-raised
 * so its validation runs again. Number and series write through to the DTO on every set;
 * AtualizarDto copies all four fields into a target MovimentacaoDto.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class DocumentoFiscalViewModel : ViewModelDtoBase<MovimentacaoDto>
    {
        /// <summary>
        /// Static, so it is shared by every instance. The static validator ValidarChaveAcesso has
        /// no instance and reads the model selected most recently in any instance.
        /// </summary>
        private static ModeloDocumentoFiscalDto _modeloSelecionado;


        public DocumentoFiscalViewModel(MovimentacaoDto dto)
            : base(dto)
        {
        }

        #region Propiedades

        /// <summary>
        /// Zero and negative numbers fail validation.
        /// </summary>
        [Range(1, Int64.MaxValue, ErrorMessage = "O campo 'Número' é obrigatório.")]
        public Int64 Numero
        {
            get { return GetProperty(() => Numero); }
            set
            {
                Dto.Numero = value;
                SetProperty(() => Numero, value);
            }
        }

        public Lista<ModeloDocumentoFiscalDto> OpcoesModelo
        {
            get { return GetProperty(() => OpcoesModelo); }
            set { SetProperty(() => OpcoesModelo, value); }
        }

        public ModeloDocumentoFiscalDto ModeloSelecionado
        {
            get
            {
                // Before projection OpcoesModelo is null, so the DTO's own model is returned.
                return HelperObject.IsNotNull(OpcoesModelo)
                    ? OpcoesModelo.ItemSelecionado
                    : Dto.Modelo;
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Série' é obrigatório.")]
        public string Serie
        {
            get { return GetProperty(() => Serie); }
            set
            {
                Dto.Serie = value;
                SetProperty(() => Serie, value);
            }
        }

        [CustomValidation(typeof(DocumentoFiscalViewModel), "ValidarChaveAcesso", ErrorMessage = "O campo 'Chave de acesso' é obrigatório.")]
        public string ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            // Unlike Numero and Serie, this setter does not write to the DTO; only AtualizarDto
            // copies the key.
            set { SetProperty(() => ChaveAcesso, value); }
        }

        public static ValidationResult ValidarChaveAcesso(object value, ValidationContext context)
        {
            // The access key is required only when the selected model's Modelo is "55"; for any
            // other model, or when none is recorded, every value passes. Null or an empty string
            // fails.
            if (_modeloSelecionado.IsNull() || !_modeloSelecionado.Modelo.Equals("55")) return ValidationResult.Success;

            return HelperObject.IsNotNull(value) && !string.IsNullOrEmpty(value as string)
                ? ValidationResult.Success
                : new ValidationResult(string.Empty);

        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            Numero = Dto.Numero;

            OpcoesModelo = new Lista<ModeloDocumentoFiscalDto>();
            OpcoesModelo.Adicionar(Dto.OpcoesModelo);
            // The handler is attached before positioning, so the initial selection can already
            // update the DTO and the static model.
            OpcoesModelo.PropertyChanged += OpcoesModeloOnPropertyChanged;
            // A DTO model code above 0 selects the matching option; otherwise the first option is
            // selected.
            if (Dto.Modelo.Codigo > 0)
                OpcoesModelo.Posicionar(x => x.Codigo == Dto.Modelo.Codigo);
            else
                OpcoesModelo.PosicionarNoPrimeiro();
            Serie = Dto.Serie;
            ChaveAcesso = Dto.ChaveAcesso;
        }

        private void OpcoesModeloOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only changes to ItemSelecionado matter; all other property notifications are
            // ignored.
            if (!propertyChangedEventArgs.PropertyName.Equals("ItemSelecionado")) return;

            _modeloSelecionado = OpcoesModelo.ItemSelecionado;
            Dto.Modelo = OpcoesModelo.ItemSelecionado;
            // Re-raised so that ChaveAcesso's validation runs again against the newly chosen
            // model.
            RaisePropertyChanged(() => ChaveAcesso);
            RaisePropertyChanged(() => ModeloSelecionado);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacao = dto as MovimentacaoDto;
            if (HelperObject.IsNull(movimentacao)) return;
            movimentacao.Numero = Numero;
            // Reads OpcoesModelo directly, so ProjectedAsViewModel must have run before this call.
            movimentacao.Modelo = OpcoesModelo.ItemSelecionado;
            movimentacao.Serie = Serie;
            movimentacao.ChaveAcesso = ChaveAcesso;
            base.AtualizarDto(ref movimentacao);
        }

        public override void Dispose()
        {
            // Detaches the handler before disposing the list, so the list no longer holds a
            // reference to this view model.
            OpcoesModelo.PropertyChanged -= OpcoesModeloOnPropertyChanged;
            OpcoesModelo.Dispose();

            base.Dispose();
        }
    }
}
