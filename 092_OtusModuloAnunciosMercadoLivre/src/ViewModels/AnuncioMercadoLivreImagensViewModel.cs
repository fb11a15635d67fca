/*
 * Keeps the list of image URLs for an ad and exposes add and remove commands for it. Adding trims
 * the URL and refuses duplicates; after each add or remove, Valid and Error are raised again so
 * the view reflects whether at least one image exists. Projection loads the DTO's images into the
 * list, and AtualizarDto writes the list back.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreImagensViewModel : ViewModelDtoBase<AnuncioDto>
    {
        [Required(ErrorMessage = "É obrigatório cadastrar pelo menos uma imagem.")]
        public Lista<ImagemAnuncioDto> Imagens { get; set; } = new Lista<ImagemAnuncioDto>();

        public AnuncioMercadoLivreImagensViewModel(AnuncioDto dto) : base(dto)
        {
            // Each command pairs its action with a can-execute check on the same parameter.
            AdicionarImagemCommand = new DelegateCommand<string>(AdicionarImagem, PodeAdicionarImagem);
            RemoverImagemCommand = new DelegateCommand<ImagemAnuncioDto>(RemoverImagem, PodeRemoverImagem);
        }

        /// <summary>
        /// Removal is allowed only for a non-null image whose Url matches one already in the list.
        /// </summary>
        private bool PodeRemoverImagem(ImagemAnuncioDto arg)
        {
            if (HelperObject.IsNotNull(arg))
            {
                return Imagens.Existe(x => x.Url.Equals(arg.Url));
            }
            return false;
        }

        private void RemoverImagem(ImagemAnuncioDto obj)
        {
            Imagens.Remover(obj);
            RaisePropertiesChanged(() => Valid, () => Error);
        }

        /// <summary>
        /// Needs a non-null argument and a non-empty UrlImagem; the trimmed argument must not match
        /// an existing Url, so " foto.jpg " is refused when "foto.jpg" is already listed.
        /// </summary>
        private bool PodeAdicionarImagem(string arg)
        {
            if (HelperObject.IsNotNull(arg) && !string.IsNullOrEmpty(UrlImagem))
            {
                return !Imagens.Existe(x => x.Url.Equals(arg.Trim()));
            }
            return false;
        }

        private void AdicionarImagem(string obj)
        {
            Imagens.Adicionar(new ImagemAnuncioDto { Url = obj.Trim() });
            // Clears the input field once the image has been added.
            UrlImagem = string.Empty;
            RaisePropertiesChanged(() => Valid, () => Error);
        }

        public string UrlImagem
        {
            get { return GetProperty(() => UrlImagem); }
            set { SetProperty(() => UrlImagem, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Appends the DTO's images to whatever the list already holds.
            Imagens.Adicionar(Dto.Imagens);
            RaisePropertiesChanged(() => Valid, () => Error);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            AnuncioDto anuncioDto = dto as AnuncioDto;
            // Returns without changes when dto is not an AnuncioDto.
            if (HelperObject.IsNull(anuncioDto))
            {
                return;
            }
            anuncioDto.Imagens = Imagens.Itens;
            base.AtualizarDto(ref anuncioDto);
        }

        /// <summary>
        /// True only when the list exists and holds at least one image; Error then returns empty,
        /// otherwise the base message.
        /// </summary>
        public override bool Valid => HelperObject.IsNotNull(Imagens) && Imagens.Numero > 0;

        public override string Error
        {
            get
            {
                if (Valid)
                {
                    return string.Empty;
                }
                return base.Error;
            }
        }

        public ICommand<string> AdicionarImagemCommand { get; set; }

        public ICommand<ImagemAnuncioDto> RemoverImagemCommand { get; set; }
    }
}
