/*
 * Mirrors the three register 60 flags of a GeradorArquivoSintegraDto as bindable properties for
 * the fourth step. ProjectedAsViewModel copies the flags from Dto into the properties.
 * AtualizarDto writes them back into a DTO passed by the caller and then hands it to the base
 * class. Edits made through the view stay in the view model until AtualizarDto runs.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq.Expressions;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo4ViewModel : Infraestrutura.ViewModels.ViewModelDtoBase<GeradorArquivoSintegraDto>
    {
        #region Constructors

        public Passo4ViewModel()
        {
        }

        public Passo4ViewModel(GeradorArquivoSintegraDto dto) : base(dto)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar Registro 60D
        /// </summary>
        public bool EscriturarRegistro60D { get { return GetProperty(() => EscriturarRegistro60D); } set { SetProperty(() => EscriturarRegistro60D, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar Registro 60R
        /// </summary>
        public bool EscriturarRegistro60R { get { return GetProperty(() => EscriturarRegistro60R); } set { SetProperty(() => EscriturarRegistro60R, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar Registro 60I
        /// </summary>
        public bool EscriturarRegistro60I { get { return GetProperty(() => EscriturarRegistro60I); } set { SetProperty(() => EscriturarRegistro60I, value); } }

        #endregion Properties

        #region Public Methods

        public override void ProjectedAsViewModel()
        {
            EscriturarRegistro60D = Dto.EscriturarRegistro60D;
            EscriturarRegistro60R = Dto.EscriturarRegistro60R;
            EscriturarRegistro60I = Dto.EscriturarRegistro60I;

            // Only the 60D flag is announced explicitly here; the other two depend on their
            // setters for any notification.
            RaisePropertyChanged(() => EscriturarRegistro60D);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoDto = dto as GeradorArquivoSintegraDto;

            // A null reference or a DTO of another type leaves the caller's object untouched and
            // skips the base update.
            if (HelperObject.IsNull(tipoDto))
                return;

            tipoDto.EscriturarRegistro60D = EscriturarRegistro60D;
            tipoDto.EscriturarRegistro60R = EscriturarRegistro60R;
            tipoDto.EscriturarRegistro60I = EscriturarRegistro60I;
            // Called after all three flags are written, passing the cast reference so the base
            // works on the updated DTO.
            base.AtualizarDto(ref tipoDto);
        }

        #endregion Public Methods
    }
}
