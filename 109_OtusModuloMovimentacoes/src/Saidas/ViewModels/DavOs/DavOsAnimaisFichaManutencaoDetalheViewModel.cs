/*
 * Edits one pet line of a DAV-OS: which animal it is, the service notes, custom fields and
 * attached images. ProjectedAsViewModel copies the MovimentacaoAnimalDto into bindable properties,
 * then fetches stored images from the service on a background thread. The user can search and pick
 * an animal, add images from disk, remove them or open them in the default viewer. AtualizarDto
 * writes everything back, with images compressed and removed images listed by file name. The
 * surrounding DAV-OS MovimentacaoDto is shared read-only; it supplies the customer for the search
 * and the custom-field types.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.CamposPersonalizado;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using System.Windows;
using System.Windows.Forms;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsAnimaisFichaManutencaoDetalheViewModel : FichaManutencaoDetalheBase<MovimentacaoAnimalDto>
    {
        /// <summary>
        /// Search callback supplied by the owner; it receives the typed text, the selection
        /// callback and the selection parameter.
        /// </summary>
        private readonly Action<string, Action<AnimalDto>, ISelecaoCommandParameter> _pesquisarAnimal;
        private readonly MovimentacaoDto _movimentacaoDto;
        /// <summary>
        /// Extensions kept as they are when an image is written to the temp folder; any other
        /// extension is replaced with .png.
        /// </summary>
        private static readonly string[] ExtensoesImagem = { ".bmp", ".jpg", ".jpeg", ".png" };
        /// <summary>
        /// Images the user removed; their file names go into ImagensExcluir on save, so later
        /// fetches skip them.
        /// </summary>
        public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();
        /// <summary>
        /// Leaves the search delegate, the DAV-OS and the commands unset, so ProjectedAsViewModel
        /// stops after the custom-field setup.
        /// </summary>
        public DavOsAnimaisFichaManutencaoDetalheViewModel(MovimentacaoAnimalDto dto) : base(dto)
        {
        }

        public DavOsAnimaisFichaManutencaoDetalheViewModel(MovimentacaoAnimalDto dto, Action<string, Action<AnimalDto>, ISelecaoCommandParameter> pesquisarAnimal, MovimentacaoDto movimentacaoDto) : base(dto)
        {
            _pesquisarAnimal = pesquisarAnimal;
            _movimentacaoDto = movimentacaoDto;
            RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
            AbrirAnexoImagemCommand = new DelegateCommand<ImagemViewModel>(AbrirAnexoImagem);
            // The search command can always run.
            PesquisarAnimalCommand = new DelegateCommand(PesquisarAnimal, () => true);
            CarregarImagemCommand = new DelegateCommand(CarregarImagem);
        }

        public string AnimalReferencia
        {
            get => GetProperty(() => AnimalReferencia);
            set => SetProperty(() => AnimalReferencia, value);
        }
        public string AnimalNome
        {
            get => GetProperty(() => AnimalNome);
            set => SetProperty(() => AnimalNome, value);
        }
        public string InformacaoPesquisa
        {
            get => GetProperty(() => InformacaoPesquisa);
            set => SetProperty(() => InformacaoPesquisa, value);
        }

        public string Atendimento
        {
            get => GetProperty(() => Atendimento);
            set => SetProperty(() => Atendimento, value);
        }
        public PersonalizadoViewModel PersonalizadoViewModel
        {
            get => GetProperty(() => PersonalizadoViewModel);
            set => SetProperty(() => PersonalizadoViewModel, value);
        }
        public PersonalizadoDto PersonalizadoDto { get; set; }

        private void PesquisarAnimal()
        {
            _pesquisarAnimal.Invoke(InformacaoPesquisa, CallBack, AnimalCommandParameter);
        }

        /// <summary>
        /// Built fresh on each read so it always carries the current DAV-OS customer id as the
        /// "InformacaoPesquisa" filter of the animal list.
        /// </summary>
        public SelecaoCommandParameter<AnimalDto> AnimalCommandParameter
        {
            get
            {
                var param = new SelecaoCommandParameter<AnimalDto>("AnimalListaView", CallBack, true);
                param.AdicionarParametro("InformacaoPesquisa", _movimentacaoDto.Pessoa.Id);
                return param;
            }
        }
        /// <summary>
        /// Runs when an animal is picked. An animal with an owner different from the DAV-OS
        /// customer needs a Yes before it is accepted. An animal with no owner id skips the
        /// question.
        /// </summary>
        private void CallBack(AnimalDto animalDto)
        {
            if (!HelperString.IsObjectIdDefaultOrEmpty(animalDto.Proprietario.Id) && !_movimentacaoDto.Pessoa.Id.Equals(animalDto.Proprietario.Id))
            {
                if (DialogoFactory.MostrarDialogoSimNao("O pet está vinculado à uma pessoa diferente da selecionada no DAV-OS. Continuar?") == MessageBoxResult.No)
                    return;
            }
            AnimalReferencia = animalDto.Id;
            AnimalNome = animalDto.Nome;
            // The search box shows the chosen name, so the next search starts from it.
            InformacaoPesquisa = animalDto.Nome;
        }

        public bool ImagemVisivel
        {
            get => GetProperty(() => ImagemVisivel);
            set => SetProperty(() => ImagemVisivel, value);
        }

        /// <summary>
        /// On Cancel nothing changes. Otherwise the file bytes become a bitmap, tagged with the
        /// file path and the current time, and the image panel is shown.
        /// </summary>
        private void CarregarImagem()
        {
            var saveFileDialog = new OpenFileDialog {FileName = "", Title = "Selecione uma imagem", Filter= "Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png"};
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            var teste = saveFileDialog.FileName;
            var bitImage = File.ReadAllBytes(teste);
            var fs = HelperImage.ToBitmapSource(bitImage);
            Imagens.Adicionar(new ImagemViewModel(fs, saveFileDialog.FileName, HelperDate.FormatarData(DateTime.Now, FormatoData.Completa)));
            ImagemVisivel = true;
        }

        /// <summary>
        /// Moving rather than dropping the image lets AtualizarDto send its file name as one to
        /// delete.
        /// </summary>
        private void RemoverImagem(ImagemViewModel obj)
        {
            Imagens.Remover(obj);
            ImagensExcluidas.Adicionar(obj);
        }

        public Lista<ImagemViewModel> Imagens
        {
            get => GetProperty(() => Imagens);
            set => SetProperty(() => Imagens, value);
        }
        /// <summary>
        /// Writes the image into a "Temp" folder beside the executable, creating the folder if
        /// needed, then opens it through the shell.
        /// </summary>
        private void AbrirAnexoImagem(ImagemViewModel obj)
        {
            var pathProgram = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");
            if (!Directory.Exists(pathProgram))
            {
                Directory.CreateDirectory(pathProgram).Attributes = FileAttributes.Directory;
            }
            var nomeArquivo = Path.GetFileName(obj.FileName);
            // For example "foto.gif" becomes "foto.png", while "foto.JPG" is kept because the
            // match ignores case.
            if (!string.IsNullOrEmpty(nomeArquivo) && !ExtensoesImagem.Contains(Path.GetExtension(nomeArquivo), StringComparer.OrdinalIgnoreCase))
            {
                nomeArquivo = Path.ChangeExtension(nomeArquivo, ".png");
            }
            try
            {
                var imgBytes = HelperImage.ToArrayByte(obj.Imagem).ToArray();
                File.WriteAllBytes(Path.Combine(pathProgram, nomeArquivo), imgBytes);
            }
            catch (Exception)
            {
                // A failed write only shows a message, and the open below still runs.
                DialogoFactory.MostrarDialogoConfirma(@"Ocorreu um erro ao salvar a imagem na pasta " + pathProgram);
            }
            Process.Start(Path.Combine(pathProgram, nomeArquivo));
        }

        /// <summary>
        /// The order matters. Defaults come first, then the DAV-OS custom-field types are copied in
        /// before PersonalizadoViewModel is built, and the local images are loaded before server
        /// images are merged in.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            AnimalReferencia = Dto.AnimalReferencia;
            AnimalNome = Dto.AnimalNome;
            InformacaoPesquisa = Dto.AnimalNome;
            Atendimento = Dto.Atendimento;
            // A null-object Personalizado is replaced with an empty DTO, so later code always has
            // an instance.
            PersonalizadoDto = Dto.Personalizado.Is<PersonalizadoDtoNull>() ? new PersonalizadoDto() : Dto.Personalizado;
            // Without a DAV-OS the view model keeps only the basic fields, with no custom fields
            // and no images.
            if (_movimentacaoDto.IsNull()) return;
            PersonalizadoDto.Tipos = _movimentacaoDto.Personalizado.Tipos;
            PersonalizadoViewModel = new PersonalizadoViewModel(PersonalizadoDto);
            PersonalizadoViewModel.ProjectedAsViewModel();
            ImagensExcluidas.Adicionar(Dto.ImagensExcluir.Select(imagem => new ImagemViewModel(null,imagem, string.Empty)));
            Imagens = new Lista<ImagemViewModel>();
            foreach (byte[] imagem in Dto.Imagens)
            {
                // Images held in the DTO are stored compressed and must be decompressed before
                // conversion.
                var novaImagem = HelperImage.ToBitmapSource(HelperImage.Decompress(imagem));
                Imagens.Adicionar(new ImagemViewModel(novaImagem, string.Empty, string.Empty));
            }
            // Uses the DTO's animal reference, not the property, because the two are still equal
            // at this point.
            ObterImagens(_movimentacaoDto.Id, Dto.AnimalReferencia);
        }
        /// <summary>
        /// Shows a loader and calls the service away from the UI thread. Results are merged on the
        /// main thread, skipping images whose bytes match one already shown and any whose file name
        /// is marked for deletion. Errors are reported on the main thread, and the loader is hidden
        /// in every case.
        /// </summary>
        private void ObterImagens(string davOsReferencia, string animalReferencia)
        {
            LoaderProcessoService.MostrarLoader("Obtendo imagens...");
            new Thread(async () =>
            {
                try
                {
                    IEnumerable<ImagemAnimalDto> imagens;
                    imagens = await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<ImagemAnimalDto>>>((IDocumentoAuxiliarOrdemServicoModuleService service) => service.ObterImagensAnimal(davOsReferencia, animalReferencia));
                    ThreadPrincipal.Executar(() =>
                    {
                        foreach (var imagem in imagens)
                        {
                            var img = new ImagemViewModel(HelperImage.ToBitmapSource(imagem.Image), imagem.FileName, HelperDate.FormatarData(imagem.DataCriacao, FormatoData.Completa));

                            if (!Imagens.Existe(x => x.Imagem.ToArrayByte().SequenceEqual(img.Imagem.ToArrayByte()))
                                && !HelperBool.In(imagem.FileName, Dto.ImagensExcluir.ToArray()))
                            {
                                Imagens.Adicionar(img);
                            }
                            // The panel is revealed only when the service returned at least one
                            // image, even if all were duplicates.
                            ImagemVisivel = true;
                        }                       
                    });
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e,""));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }
        /// <summary>
        /// Assumes the incoming DTO is a MovimentacaoAnimalDto. If the custom-field view model was
        /// never built, the plain PersonalizadoDto is stored unchanged.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var animal = dto as MovimentacaoAnimalDto;
            animal.AnimalReferencia = AnimalReferencia;
            animal.AnimalNome = AnimalNome;
            animal.Atendimento = Atendimento;
            animal.Personalizado = PersonalizadoViewModel.IsNull() ? PersonalizadoDto : PersonalizadoViewModel.ObterDto();
            // Every shown image, including those from the server, is sent compressed.
            animal.Imagens = Imagens.IsNull() ? new List<byte[]>() : Imagens.Itens.Select(x=>x.Imagem.Compress()).ToListEmptyWhenNull();
            animal.ImagensExcluir = ImagensExcluidas.IsNull() ? new List<string>() : ImagensExcluidas.Itens.Select(x => x.FileName).ToListEmptyWhenNull();
            base.AtualizarDto(ref animal);
        }

        /// <summary>
        /// A line is valid only once an animal has been chosen.
        /// </summary>
        public override bool Valido => base.Valido && !AnimalReferencia.IsNullOrEmpty();

        public ICommand PesquisarAnimalCommand { get; set; }
        public ICommand CarregarImagemCommand { get; set; }
        public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }
        public ICommand AbrirAnexoImagemCommand { get; set; }

        /// <summary>
        /// Disposes the custom-field view model first, when one exists.
        /// </summary>
        public override void Dispose()
        {
            PersonalizadoViewModel?.Dispose();
            base.Dispose();
        }
    }
}
