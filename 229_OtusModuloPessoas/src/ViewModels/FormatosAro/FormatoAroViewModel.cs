/*
 * Editable view model for one FormatoAro record, used both as the form's main view model and as a
 * selectable list row. ProjectedAsViewModel copies Ativo, Descricao and the image from the DTO
 * into observable properties. AtualizarDto writes them back, so edits stay in the view model until
 * AtualizarDto runs. The DTO holds the image compressed, and it is decompressed into a
 * BitmapSource for display and compressed again on the way back.
 */
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.Views.FormatosAro;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media.Imaging;

namespace Otus.Modulo.Pessoas.ViewModels.FormatosAro
{
    public class FormatoAroViewModel : ViewModelDtoBase<FormatoAroDto>, IViewModelPrincipal, IViewModelSelecao
    {
        public FormatoAroViewModel()
        {
        }

        public FormatoAroViewModel(FormatoAroDto dto)
            : base(dto)
        {
        }

        #region Propriedades

        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            set { SetProperty(() => Ativo, value); }
        }

        /// <summary>
        /// With AllowEmptyStrings set to false, this rejects null, empty and whitespace-only
        /// descriptions and reports the given message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public BitmapSource Imagem
        {
            get { return GetProperty(() => Imagem); }
            set { SetProperty(() => Imagem, value); }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            // The stored bytes are decompressed before being converted to a bitmap, and
            // AtualizarDto reverses this with Compress.
            Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.Imagem));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not a FormatoAroDto is ignored: neither its fields nor the base
            // update are touched.
            if (!(dto is FormatoAroDto)) return;
            var f = dto as FormatoAroDto;
            f.Ativo = Ativo;
            f.Descricao = Descricao;
            f.Imagem = HelperImage.Compress(Imagem);
            base.AtualizarDto(ref f);
        }

        /// <summary>
        /// Método auxiliar responsável por criar as abas do formulário.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new FormatoAroFormulario(Dto);
        }

        #region IViewModelTitulo Membros

        public string ToTituloLista()
        {
            return "Formatos do aro";
        }

        public string ToTituloFicha()
        {
            return "Formato do aro";
        }

        #endregion

        #region IViewModelSelecao

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            // Toggles the flag rather than setting it, so two calls restore the original state.
            Selecionado = !Selecionado;
        }

        #endregion
    }
}
