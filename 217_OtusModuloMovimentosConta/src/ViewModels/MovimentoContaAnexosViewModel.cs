/*
 * Manages the image and file attachments of an account movement for editing. ProjectedAsViewModel
 * fills the Imagens and Arquivos lists from the DTO's attachments, then starts background loads
 * from the service that merge in server attachments. Duplicates and names already marked as
 * excluded are skipped. The user adds attachments through file dialogs, and removing one moves it
 * into the matching excluded list. Opening an attachment writes it to a Temp folder next to the
 * executable and launches it. AtualizarDto writes both kept and excluded lists back into the DTO's
 * Anexos and AnexosExluidos.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

#endregion

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    /// <summary>
    /// Imagens and Arquivos are only assigned in ProjectedAsViewModel, so the add, remove and load
    /// methods assume it has already run.
    /// </summary>
    public class MovimentoContaAnexosViewModel : ViewModelDtoBase<MovimentoContaDto>
    {
        #region Propriedades

        public Lista<ImagemViewModel> Imagens
        {
            get => GetProperty(() => Imagens);
            set => SetProperty(() => Imagens, value);
        }

        /// <summary>
        /// Collects images the user removed plus those the DTO already listed as excluded.
        /// AtualizarDto sends them back as exclusions by file name.
        /// </summary>
        public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();

        public Lista<ArquivoViewModel> Arquivos
        {
            get => GetProperty(() => Arquivos);
            set => SetProperty(() => Arquivos, value);
        }

        public Lista<ArquivoViewModel> ArquivosExcluidos { get; set; } = new Lista<ArquivoViewModel>();

        #endregion

        #region Construtor

        /// <summary>
        /// Only stores the service and wires the commands. No attachment data is read until
        /// ProjectedAsViewModel is called.
        /// </summary>
        public MovimentoContaAnexosViewModel(MovimentoContaDto dto, IWService service) : base(dto)
        {
            _service = service;

            CarregarImagemCommand = new DelegateCommand(CarregarImagem);
            CarregarArquivoCommand = new DelegateCommand(CarregarArquivo);
            RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
            RemoverArquivoCommand = new DelegateCommand<ArquivoViewModel>(RemoverArquivo);
            AbrirAnexoImagemCommand = new DelegateCommand<ImagemViewModel>(AbrirAnexoImagem);
            AbrirAnexoArquivoCommand = new DelegateCommand<ArquivoViewModel>(AbrirAnexoArquivo);
        }

        #endregion

        #region Métodos

        private void CarregarImagem()
        {
            // Limits the dialog to bitmap, JPEG and PNG files. Cancelling leaves the list
            // untouched.
            OpenFileDialog janela = new OpenFileDialog
                                    {
                                        FileName = "",
                                        Title = "Selecione uma imagem",
                                        Filter =
                                            "Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png"
                                    };


            if (janela.ShowDialog() != DialogResult.OK) return;

            // The whole file is read into memory. The full path is kept as FileName, so it is
            // later trimmed to a bare name by CaminhoNaPasta and sent to the DTO as is.
            var bitmap = HelperImage.ToBitmapSource(File.ReadAllBytes(janela.FileName));
            Imagens.Adicionar(new ImagemViewModel(bitmap, janela.FileName));
        }
        private readonly IWService _service;

        private void RemoverImagem(ImagemViewModel obj)
        {
            Imagens.Remover(obj);
            // The item is kept rather than discarded so AtualizarDto can report it in
            // AnexosExluidos.
            ImagensExcluidas.Adicionar(obj);
        }

        private void CarregarArquivo()
        {
            // Allows only PDF and text files.
            OpenFileDialog janela = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione uma imagem",
                Filter =
                    "Pdf Files (*.pdf)|*.pdf|Arquivos de texto (*.txt)|*.txt"
            };


            if (janela.ShowDialog() != DialogResult.OK) return;

            // The file content is stored as a base64 string. The dialog's safe name with hyphens
            // stripped becomes NomeArquivo, so "nota-fiscal.pdf" becomes "notafiscal.pdf".
            var arquivobase64 = Convert.ToBase64String(File.ReadAllBytes(janela.FileName));
            Arquivos.Adicionar(new ArquivoViewModel(arquivobase64,janela.FileName, janela.SafeFileName.Replace("-","")));
        }

        private void RemoverArquivo(ArquivoViewModel obj)
        {
            Arquivos.Remover(obj);
            ArquivosExcluidos.Adicionar(obj);
        }

        #endregion

        #region Converter
        public bool IsImage;
        public override void ProjectedAsViewModel()
        {
            
            // Exclusions already recorded on the DTO are carried over with no image data, so they
            // are reported again on the next AtualizarDto.
            ImagensExcluidas.Adicionar(
                        Dto.AnexosExluidos.Where(anexo => anexo.IsImage)
                        .Select(anexo => new ImagemViewModel(null, anexo.FileName))
                    );

            Imagens = new Lista<ImagemViewModel>();

            foreach (var imagem in Dto.Anexos.Where(x => x.IsImage))
            {
                // DTO images are stored compressed and are decompressed before conversion. They
                // get an empty file name because the DTO copy is not matched to a name here.
                BitmapSource bitmap = imagem.Image.Decompress().ToBitmapSource();
                Imagens.Adicionar(new ImagemViewModel(bitmap, string.Empty));
            }

            // Returns at once. Server images arrive later on the main thread, after this method
            // has finished.
            ObterImagens(Dto.Id);


            ArquivosExcluidos.Adicionar(
                                    Dto.AnexosExluidos.Where(x => !x.IsImage)
                    .Select(anexo => new ArquivoViewModel(null, anexo.FileName,null))
                );

            Arquivos = new Lista<ArquivoViewModel>();

            foreach (var arquivo in Dto.Anexos.Where(x => !x.IsImage))
            {
                // File attachments from the DTO keep their base64 content but get empty FileName
                // and NomeArquivo.
                Arquivos.Adicionar(new ArquivoViewModel(arquivo.Arquivo, string.Empty, string.Empty));
            }

            ObterArquivos(Dto.Id);
        }

        private void ObterImagens(string movimentoReferencia)
        {
            LoaderProcessoService.MostrarLoader("Obtendo imagens...");

            // The async lambda runs on the new thread only until its first await. The rest
            // continues as an async continuation, so exceptions are handled by the try block
            // rather than surfacing on the thread.
            new Thread(async () =>
            {
                try
                {
                    IEnumerable<AnexoMovimentoContaDto> imagens = await _service.Canal<IMovimentoContaModuleService, Task<IEnumerable<AnexoMovimentoContaDto>>>(service => service.ObterImagens(movimentoReferencia));
                    // The list is changed only inside ThreadPrincipal.Executar rather than
                    // directly from the worker code.
                    ThreadPrincipal.Executar(() =>
                    {
                        foreach (AnexoMovimentoContaDto anexo in imagens)
                        {

                            var imagemviewmodel = new ImagemViewModel(anexo.Image.ToBitmapSource(), anexo.FileName);
                            // Duplicates are detected by comparing image bytes, not names. An
                            // image already loaded from the DTO with an empty name stays, and the
                            // named server copy is dropped.
                            if (!Imagens.Existe(x => x.Imagem.ToArrayByte().SequenceEqual(imagemviewmodel.Imagem.ToArrayByte())))
                            {
                                // A server image whose name the DTO lists as an excluded image is
                                // not shown again.
                                if (!anexo.FileName.In(Dto.AnexosExluidos.Where(x => x.IsImage).Select(anexos => anexos.FileName).ToArray()))
                                {
                                    Imagens.Adicionar(imagemviewmodel);
                                }
                            }

                        }
                    });
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(ex, "", false, false));
                }
                finally
                {
                    // Runs after both success and failure, so the loader shown at the start is
                    // always hidden.
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        private void ObterArquivos(string movimentoReferencia)
        {
            LoaderProcessoService.MostrarLoader("Obtendo arquivos...");

            new Thread(async () =>
            {
                try
                {
                    IEnumerable<AnexoMovimentoContaDto> arquivos = await _service.Canal<IMovimentoContaModuleService, Task<IEnumerable<AnexoMovimentoContaDto>>>(service => service.ObterArquivos(movimentoReferencia));
                    ThreadPrincipal.Executar(() =>
                    {
                        foreach (AnexoMovimentoContaDto anexo in arquivos)
                        {

                            // Despite its name, this variable holds a file attachment built from
                            // the server's content, FileName and NomeArquivo.
                            var imagemviewmodel = new ArquivoViewModel(anexo.Arquivo, anexo.FileName, anexo.NomeArquivo);
                            // Compares the base64 strings character by character, so a file
                            // already loaded from the DTO with identical content is not added
                            // twice.
                            if (!Arquivos.Existe(x => x.Arquivo.SequenceEqual(imagemviewmodel.Arquivo)))
                            {
                                if (!anexo.FileName.In(Dto.AnexosExluidos.Where(x => !x.IsImage).Select(anexos => anexos.FileName).ToArray()))
                                {
                                    Arquivos.Adicionar(imagemviewmodel);
                                }
                            }

                        }
                    });
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(ex, "", false, false));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        private void AbrirAnexoImagem(ImagemViewModel obj)
        {
            // The temp folder sits beside the running executable and is created on first use.
            var path = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), ("Temp"));

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path).Attributes = FileAttributes.Directory;
            }

            // WriteAllBytes overwrites any earlier file of the same name in the folder.
            var caminhoArquivo = CaminhoNaPasta(path, obj.FileName);

            try
            {
                File.WriteAllBytes(caminhoArquivo, HelperImage.ToArrayByte(obj.Imagem));
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar a imagem na pasta " + path, false, System.Windows.HorizontalAlignment.Center);
            }
            
            // Opens the file with the program associated with its extension.
            Process.Start(caminhoArquivo);
        }

        private static string CaminhoNaPasta(string pasta, string fileName)
        {
            // Keeps only the last path segment. For example, "C:\fotos\a.png" with pasta "X\Temp"
            // gives "X\Temp\a.png".
            return Path.Combine(pasta, Path.GetFileName(fileName));
        }

        private void AbrirAnexoArquivo(ArquivoViewModel obj)
        {
            var path = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), ("Temp"));

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path).Attributes = FileAttributes.Directory;
            }

            var caminhoArquivo = CaminhoNaPasta(path, obj.FileName);

            try
            {
                // Decoding the base64 content back to bytes happens inside the try block, so bad
                // content shows the same dialog as a write error.
                var contents = Convert.FromBase64String(obj.Arquivo);
                File.WriteAllBytes(caminhoArquivo, contents);
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar arquivo na pasta " + path, false, System.Windows.HorizontalAlignment.Center);
            }
            
            Process.Start(caminhoArquivo);
        }

        /// <summary>
        /// Does nothing unless the target is a MovimentoContaDto. Otherwise it rebuilds both
        /// attachment collections from the current lists and then hands off to the base
        /// implementation.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimento = dto as MovimentoContaDto;

            if (movimento == null)
            {
                return;
            }

            // Images are compressed again before saving, which mirrors the Decompress call used
            // when loading them.
            var imagenssalvar = Imagens.Itens.Select(x => new AnexoMovimentoContaDto
            {
                FileName = x.FileName,
                Image = HelperImage.Compress(x.Imagem),
                IsImage = true
            }).ToListEmptyWhenNull();

            var imagensexcluir = ImagensExcluidas.Itens.Select(x => new AnexoMovimentoContaDto
            {
                FileName = x.FileName,
                IsImage = true
            }).ToListEmptyWhenNull();

            // File attachments do not set IsImage, so it keeps its default false. That is how
            // ProjectedAsViewModel tells them apart when reading back.
            var arquivossalvar = Arquivos.Itens.Select(x => new AnexoMovimentoContaDto
            {
                FileName = x.FileName,
                Arquivo = x.Arquivo,
                NomeArquivo = x.NomeArquivo
            }).ToListEmptyWhenNull();

            // Excluded files carry only their name. Their content is not sent.
            var arquivosexcluir = ArquivosExcluidos.Itens.Select(x => new AnexoMovimentoContaDto
            {
                FileName = x.FileName
            }).ToListEmptyWhenNull();


            // Images and files are merged with Union into a single sequence. This replaces
            // whatever the DTO held before.
            movimento.Anexos = imagenssalvar.Union(arquivossalvar);
            movimento.AnexosExluidos = imagensexcluir.Union(arquivosexcluir);


            // The DTO is passed back through the base class after its attachment collections have
            // been replaced.
            base.AtualizarDto(ref movimento);
        }

        #endregion
        
        #region Commands

        /// <summary>
        /// The commands are assigned once in the constructor for the view to bind to.
        /// </summary>
        public ICommand CarregarImagemCommand { get; set; }
        public ICommand CarregarArquivoCommand { get; set; }
        public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }
        public ICommand<ArquivoViewModel> RemoverArquivoCommand { get; set; }
        /// <summary>
        /// Created with an ImagemViewModel parameter but exposed as a plain ICommand.
        /// </summary>
        public ICommand AbrirAnexoImagemCommand { get; set; }
        public ICommand AbrirAnexoArquivoCommand { get; set; }
        #endregion
    }

}
