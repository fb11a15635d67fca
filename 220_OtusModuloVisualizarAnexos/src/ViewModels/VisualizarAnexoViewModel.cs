/*
 * Holds an attachment's images and files as bindable lists. It exposes two commands that open one
 * item outside the application. Each command handler writes the item's bytes into a "Temp" folder
 * next to the running executable, creating the folder if needed. It then starts the written file.
 * When decoding or writing fails, it shows a dialog with the folder path and stops before opening
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.VisualizarAnexos.ViewModels
{
    /// <summary>
    /// Has no members and serves as the type argument of the base class below.
    /// </summary>
    public class Anexos
    {
    }
    public class VisualizarAnexoViewModel : ViewModelBase<Anexos>
    {
        public Lista<ImagemViewModel> Imagens
        {
            get { return GetProperty(() => Imagens); }
            set { SetProperty(() => Imagens, value); }
        }
        public Lista<ArquivoViewModel> Arquivos
        {
            get { return GetProperty(() => Arquivos); }
            set { SetProperty(() => Arquivos, value); }
        }

        public VisualizarAnexoViewModel() :base(){}

        /// <summary>
        /// Copies the incoming sequences into new Lista instances. The commands receive the clicked
        /// item as their parameter.
        /// </summary>
        public VisualizarAnexoViewModel(IEnumerable<ImagemViewModel> imagens, IEnumerable<ArquivoViewModel> arquivos)
        {
            Imagens = new Lista<ImagemViewModel>();
            Imagens.Adicionar(imagens);
            Arquivos = new Lista<ArquivoViewModel>();
            Arquivos.Adicionar(arquivos);


            AbrirAnexoImagemCommand = new DelegateCommand<ImagemViewModel>(AbrirAnexoImagem);
            AbrirAnexoArquivoCommand = new DelegateCommand<ArquivoViewModel>(AbrirAnexoArquivo);
        }

        void AbrirAnexoImagem(ImagemViewModel obj)
        {
            // Folder of the current process's main module plus "Temp". For example,
            // C:\App\Otus.exe gives C:\App\Temp.
            string path = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path).Attributes = FileAttributes.Directory;

            string arquivo;

            // Anything thrown inside this block is caught, including a file locked by another
            // program. Process.Start sits outside it, so its errors are not caught here.
            try
            {
                // Path.GetFileName drops any directory part, so "D:\x\foto.png" becomes
                // Temp\foto.png. WriteAllBytes overwrites an existing file with that name.
                arquivo = Path.Combine(path, Path.GetFileName(obj.FileName));
                File.WriteAllBytes(arquivo, HelperImage.ToArrayByte(obj.Imagem));
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Ocorreu um erro ao salvar a imagem na pasta " + path, false, HorizontalAlignment.Center);
                return;
            }

            // Starts the saved path itself rather than a program. With shell execution, this opens
            // the file in the application associated with its extension.
            Process.Start(arquivo);
        }

        void AbrirAnexoArquivo(ArquivoViewModel obj)
        {
            string path = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path).Attributes = FileAttributes.Directory;

            string arquivo;

            try
            {
                // Arquivo holds Base64 text, and text that is not valid Base64 throws here. That
                // error reaches the dialog below.
                var bytes = Convert.FromBase64String(obj.Arquivo);
                arquivo = Path.Combine(path, Path.GetFileName(obj.FileName));
                File.WriteAllBytes(arquivo, bytes);
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Ocorreu um erro ao salvar arquivo na pasta " + path, false, HorizontalAlignment.Center);
                return;
            }

            Process.Start(arquivo);
        }

        public override void ProjectedAsViewModel()
        {

        }

        public ICommand AbrirAnexoImagemCommand { get; set; }
        public ICommand AbrirAnexoArquivoCommand { get; set; }
    }
}
