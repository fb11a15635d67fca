/*
 * Lets the user attach images and PDF or text files to each object of a movement, open or remove
 * them, and save the result. Preencher loads the movement, fetches each object's images and files
 * from the service and builds Imagens and Arquivos; PreencherAnexoVisivel then filters these into
 * the visible lists for the selected object, and runs again whenever the selection changes. Adding
 * edits both the full and the visible list, while removing also records the item in
 * ImagensExcluidas or ArquivosExcluidos. Gravar turns visible and removed items into
 * AnexoObjetoDto, assigns them to each object by id, sends the movement and hands control back to
 * the order-service panels.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
    public class PainelDireitoAnexosOrdemServico : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Right-hand panel stack; used to return to and refill PainelDireitoOrdemServico after
        /// saving or closing.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Left-hand panel stack; Gravar uses it to push the saved movement into
        /// PainelEsquerdoOrdemServico.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Replaced on every Preencher call; its selected item decides which attachments are
        /// visible and which object new attachments are tied to.
        /// </summary>
        public Lista<MovimentacaoObjetoDto> Objetos { get; set; } = new Lista<MovimentacaoObjetoDto>();

        /// <summary>
        /// Removed images build up here until Gravar turns them into exclusion DTOs; nothing in
        /// this class empties it.
        /// </summary>
        public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();

        public Lista<ArquivoViewModel> ArquivosExcluidos { get; set; } = new Lista<ArquivoViewModel>();

        public PainelDireitoAnexosOrdemServico(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            // The command can always run; Gravar itself returns early when the movement is not a
            // DAV.
            F7Command = new DelegateCommand(Gravar, () => true);
            CarregarImagemCommand = new DelegateCommand(CarregarImagem);
            CarregarArquivoCommand = new DelegateCommand(CarregarArquivo);
            RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
            RemoverArquivoCommand = new DelegateCommand<ArquivoViewModel>(RemoverArquivo);
            AbrirAnexoImagemCommand = new DelegateCommand<ImagemViewModel>(AbrirAnexoImagem);
            AbrirAnexoArquivoCommand = new DelegateCommand<ArquivoViewModel>(AbrirAnexoArquivo);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        /// <summary>
        /// Set by Preencher to true only when the movement has more than one object.
        /// </summary>
        public bool MostrarObjeto
        {
            get { return GetProperty(() => MostrarObjeto); }
            set { SetProperty(() => MostrarObjeto, value); }
        }

        public MovimentacaoDto Movimentacao
        {
            get { return GetProperty(() => Movimentacao); }
            set { SetProperty(() => Movimentacao, value); }
        }

        public Lista<ImagemViewModel> Imagens
        {
            get { return GetProperty(() => Imagens); }
            set { SetProperty(() => Imagens, value); }
        }

        /// <summary>
        /// Holds the same instances as Imagens, narrowed to the selected object, so removing an
        /// item from both lists keeps them in step.
        /// </summary>
        public Lista<ImagemViewModel> ImagensVisiveis
        {
            get { return GetProperty(() => ImagensVisiveis); }
            set { SetProperty(() => ImagensVisiveis, value); }
        }

        public Lista<ArquivoViewModel> Arquivos
        {
            get { return GetProperty(() => Arquivos); }
            set { SetProperty(() => Arquivos, value); }
        }

        public Lista<ArquivoViewModel> ArquivosVisiveis
        {
            get { return GetProperty(() => ArquivosVisiveis); }
            set { SetProperty(() => ArquivosVisiveis, value); }
        }

        /// <summary>
        /// The image leaves both lists and is remembered as excluded, so Gravar can report it to
        /// the service.
        /// </summary>
        private void RemoverImagem(ImagemViewModel obj)
        {
            Imagens.Remover(obj);
            ImagensVisiveis.Remover(obj);
            ImagensExcluidas.Adicionar(obj);
        }

        private void CarregarImagem()
        {
            var openFileDialog = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione as imagens",
                Filter = "Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png",
                Multiselect = true
            };

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            foreach (var fileName in openFileDialog.FileNames)
            {
                // The chosen file is resized before anything else, and these resized bytes feed
                // both the thumbnail and what Gravar later sends.
                var bytes = RedimensionarImagem.Redimensionar(File.ReadAllBytes(fileName), 1600, 80L, false);

                var icone = new ImagemViewModel(HelperImage.ToBitmapSource(bytes, 256), fileName,
                    HelperDate.FormatarData(DateTime.Now, FormatoData.FormatarDataMinuto))
                {
                    Bytes = bytes
                };

                // Needs a selected object; this id is what PreencherAnexoVisivel and Gravar match
                // against to place the new image.
                icone.ObjetoReferencia = Objetos.ItemSelecionado.Objeto.Id;

                Imagens.Adicionar(icone);
                ImagensVisiveis.Adicionar(icone);
            }
        }

        private void CarregarArquivo()
        {
            var openFileDialog = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione os arquivos",
                Filter = "Pdf Files (*.pdf)|*.pdf|Arquivos de texto (*.txt)|*.txt",
                Multiselect = true
            };

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            foreach (var fileName in openFileDialog.FileNames)
            {
                // The content is kept as a Base64 string, and the display name is the file name
                // with every hyphen removed, e.g. "laudo-01.pdf" becomes "laudo01.pdf".
                var arquivo = new ArquivoViewModel(Convert.ToBase64String(File.ReadAllBytes(fileName)), fileName,
                    Path.GetFileName(fileName)?.Replace("-", ""),
                    HelperDate.FormatarData(DateTime.Now, FormatoData.FormatarDataMinuto));

                arquivo.ObjetoReferencia = Objetos.ItemSelecionado.Objeto.Id;

                Arquivos.Adicionar(arquivo);
                ArquivosVisiveis.Adicionar(arquivo);
            }
        }

        private void RemoverArquivo(ArquivoViewModel obj)
        {
            Arquivos.Remover(obj);
            ArquivosVisiveis.Remover(obj);
            ArquivosExcluidos.Adicionar(obj);
        }

        private void AbrirAnexoImagem(ImagemViewModel obj)
        {
            // Attachments are written to a Temp folder next to the running executable, created on
            // first use.
            var currentPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var retultPath = Path.Combine(currentPath, "Temp");
            if (!Directory.Exists(retultPath))
            {
                var di = Directory.CreateDirectory(retultPath);
                di.Attributes = FileAttributes.Directory;
            }
            // Only the file name part is kept, so opening two attachments with the same name
            // reuses one temp path and the later write replaces the earlier file.
            var tempPath = Path.Combine(retultPath, Path.GetFileName(obj.FileName));
            try
            {
                // Prefers the stored raw bytes; when they are null or empty it converts the
                // displayed image back to bytes instead.
                File.WriteAllBytes(tempPath, HelperObject.IsNotNull(obj.Bytes) && obj.Bytes.Length > 0
                    ? obj.Bytes
                    : HelperImage.ToArrayByte(obj.Imagem));
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar a imagem na pasta " + retultPath);
            }

            // Runs after the try block even when the write failed; starting a file path opens it
            // with the program Windows associates with its extension.
            Process.Start(tempPath);
        }

        private void AbrirAnexoArquivo(ArquivoViewModel obj)
        {
            var currentPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var retultPath = Path.Combine(currentPath, "Temp");
            if (!Directory.Exists(retultPath))
            {
                var di = Directory.CreateDirectory(retultPath);
                di.Attributes = FileAttributes.Directory;
            }
            var tempPath = Path.Combine(retultPath, Path.GetFileName(obj.FileName));
            try
            {
                // An invalid Base64 string throws here and is handled by the same dialog as a
                // failed write.
                var bytes = Convert.FromBase64String(obj.Arquivo);
                File.WriteAllBytes(tempPath, bytes);
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar arquivo na pasta " + retultPath);
            }

            Process.Start(tempPath);
        }

        /// <summary>
        /// Same choice as AbrirAnexoImagem, but the fallback compresses the displayed image rather
        /// than converting it directly.
        /// </summary>
        private static byte[] ObterBytesParaEnvio(ImagemViewModel imagem)
        {
            return HelperObject.IsNotNull(imagem.Bytes) && imagem.Bytes.Length > 0
                    ? imagem.Bytes
                    : HelperImage.Compress(imagem.Imagem);
        }

        private void Gravar()
        {

            // Nothing is saved, and the panel stays open, unless the movement is a DAV.
            if (!Movimentacao.Dav)
                return;

            // Inclusions come from the visible lists, so only attachments shown for the selected
            // object at save time are sent as included.
            var anexosInclusao = HelperIEnumerable.ToListEmptyWhenNull(ImagensVisiveis.Itens.Select(x => new AnexoObjetoDto
            {
                FileName = x.FileName,
                Image = ObterBytesParaEnvio(x),
                IsImage = true,
                ObjetoReferencia = HelperString.ToStringEmptyWhenNull(x.ObjetoReferencia),
            }));

            // Exclusion DTOs carry just the name and object reference, with no content.
            var imagensExclusao = HelperIEnumerable.ToListEmptyWhenNull(ImagensExcluidas.Itens.Select(x => new AnexoObjetoDto
            {
                FileName = x.FileName,
                IsImage = true,
                ObjetoReferencia = HelperString.ToStringEmptyWhenNull(x.ObjetoReferencia)
            }));

            var arquivosInclusao = HelperIEnumerable.ToListEmptyWhenNull(ArquivosVisiveis.Itens.Select(x => new AnexoObjetoDto
            {
                FileName = x.FileName,
                Arquivo = x.Arquivo,
                NomeArquivo = x.NomeArquivo,
                ObjetoReferencia = HelperString.ToStringEmptyWhenNull(x.ObjetoReferencia)
            }));

            var arquivosExclusao = HelperIEnumerable.ToListEmptyWhenNull(ArquivosExcluidos.Itens.Select(x => new AnexoObjetoDto
            {
                FileName = x.FileName,
                ObjetoReferencia = HelperString.ToStringEmptyWhenNull(x.ObjetoReferencia)
            }));

            // An attachment goes to an object when its FileName or ObjetoReferencia contains the
            // object id as a substring; for ids "12" and "123", a file named "foto_123.jpg"
            // matches both objects.
            foreach (var movimentacaoObjetoDto in Movimentacao.Objetos)
            {
                var imagensInclusaoObjetos = anexosInclusao.Where(x => x.FileName.Contains(movimentacaoObjetoDto.Objeto.Id) || (x.ObjetoReferencia?.Contains(movimentacaoObjetoDto.Objeto.Id) ?? false));

                var imagensExclusaoObjetos = imagensExclusao.Where(x => x.FileName.Contains(movimentacaoObjetoDto.Objeto.Id) || (x.ObjetoReferencia?.Contains(movimentacaoObjetoDto.Objeto.Id) ?? false));

                var arquivosInclusaoObjetoos = arquivosInclusao.Where(x => x.FileName.Contains(movimentacaoObjetoDto.Objeto.Id) || (x.ObjetoReferencia?.Contains(movimentacaoObjetoDto.Objeto.Id) ?? false));

                var arquivosExclusaoObjetoos = arquivosExclusao.Where(x => x.FileName.Contains(movimentacaoObjetoDto.Objeto.Id) || (x.ObjetoReferencia?.Contains(movimentacaoObjetoDto.Objeto.Id) ?? false));

                // Where and Union are deferred, so these queries are only evaluated when the
                // assigned sequences are enumerated.
                movimentacaoObjetoDto.Anexos = imagensInclusaoObjetos.Union(arquivosInclusaoObjetoos);

                movimentacaoObjetoDto.AnexosExluidos = imagensExclusaoObjetos.Union(arquivosExclusaoObjetoos);
            }

            // The whole movement, carrying the per-object attachment lists set above, is sent in a
            // single service call.
            DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService>((x) =>
            {
                x.SalvarTipoAnexo(Movimentacao);
            });
            // Raised even though the instance is unchanged, so bindings re-read the movement after
            // saving.
            RaisePropertyChanged(() => Movimentacao);
            // Order matters: the left panel is refreshed and focus is flagged on the main right
            // panel before this panel is left via Voltar.
            _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().AtualizarOs(Movimentacao);
            _seletorDireito.Get<PainelDireitoOrdemServico>().SetarFocoAdicionarDavOs(true);
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// Being async void, callers cannot await it; objects are processed one at a time, each
        /// awaiting its images and then its files, and Imagens and Arquivos are only replaced after
        /// every object has loaded.
        /// </summary>
        public async void Preencher(MovimentacaoDto movimentacaoDto)
        {
            Movimentacao = movimentacaoDto;
            Objetos = new Lista<MovimentacaoObjetoDto>();
            Objetos.Adicionar(Movimentacao.Objetos);
            Objetos.PosicionarNoPrimeiro();
            // The handler is attached to the new list created above, so later selection changes
            // refresh the visible attachments.
            Objetos.AlterouItemSelecionadoEvent += ObjetosOnAlterouItemSelecionadoEvent;


            // With a single object there is nothing to choose, so the object picker stays hidden.
            MostrarObjeto = (Objetos.Numero > 1);

            var imagensObjetos = new Lista<AnexoObjetoDto>();

            var arquivosObjetos = new Lista<AnexoObjetoDto>();

            foreach (var movimentacaoObjetoDto in Movimentacao.Objetos)
            {
                var imagens = DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>((service) =>
                    service.ObterImagens(Movimentacao.Id,movimentacaoObjetoDto.Objeto.Id));

                var resultImagem = await imagens;

                imagensObjetos.Adicionar(resultImagem);

                var arquivos = DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>((service) =>
                    service.ObterArquivos(Movimentacao.Id,movimentacaoObjetoDto.Objeto.Id));

                var resultArquivo = await arquivos;

                arquivosObjetos.Adicionar(resultArquivo);
            }

            Imagens = new Lista<ImagemViewModel>();

            foreach (var imagemDto in imagensObjetos.Itens)
            {
                // Loaded images get no ObjetoReferencia, so they become visible only when their
                // FileName contains an object id.
                var imagemViewModel =
                    new ImagemViewModel(HelperImage.ToBitmapSource(imagemDto.Image, 256), imagemDto.FileName,
                        HelperDate.FormatarData(imagemDto.DataCriacao, FormatoData.FormatarDataMinuto))
                    {
                        Bytes = imagemDto.Image
                    };
                Imagens.Adicionar(imagemViewModel);
            }

            Arquivos = new Lista<ArquivoViewModel>();

            foreach (var arquivoDto in arquivosObjetos.Itens)
            {
                // As with images, loaded files rely on FileName alone to be matched to an object.
                var arquivoViewModel = new ArquivoViewModel(arquivoDto.Arquivo, arquivoDto.FileName, arquivoDto.NomeArquivo,
                    HelperDate.FormatarData(arquivoDto.DataCriacao, FormatoData.FormatarDataMinuto));

                Arquivos.Adicionar(arquivoViewModel);
            }

            // Shows the attachments of the first object, which PosicionarNoPrimeiro selected
            // earlier.
            PreencherAnexoVisivel(Objetos.ItemSelecionado);
        }

        private void ObjetosOnAlterouItemSelecionadoEvent(object sender, MovimentacaoObjetoDto objetoDto)
        {
            PreencherAnexoVisivel(objetoDto);
        }

        /// <summary>
        /// New list instances replace the old ones so that bindings refresh; here the reference is
        /// matched with Equals, whereas Gravar uses Contains.
        /// </summary>
        public void PreencherAnexoVisivel(MovimentacaoObjetoDto objetoDto)
        {
            ImagensVisiveis = new Lista<ImagemViewModel>();
            ImagensVisiveis.Adicionar(Imagens.Itens.Where(x =>
            {
                return x.FileName.Contains(objetoDto.Objeto.Id) || (x.ObjetoReferencia?.Equals(objetoDto.Objeto.Id) ?? false);
            }).ToList());

            ArquivosVisiveis = new Lista<ArquivoViewModel>();
            ArquivosVisiveis.Adicionar(Arquivos.Itens.Where(arquivoViewModel =>
            {
                return arquivoViewModel.FileName.Contains(objetoDto.Objeto.Id) || (arquivoViewModel.ObjetoReferencia?.Equals(objetoDto.Objeto.Id) ?? false);
            }).ToList());
        }

        /// <summary>
        /// Fixed title shown for this panel.
        /// </summary>
        public string TituloToText => "Anexos do DAV-OS" ;

        public ICommand F7Command { get; }

        public ICommand CarregarImagemCommand { get; set; }

        public ICommand CarregarArquivoCommand { get; set; }

        public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }

        public ICommand<ArquivoViewModel> RemoverArquivoCommand { get; set; }

        public ICommand AbrirAnexoImagemCommand { get; set; }

        public ICommand AbrirAnexoArquivoCommand { get; set; }

        public ICommand FecharCommand { get; set; }

        /// <summary>
        /// Leaves without calling Gravar, so attachments added or removed here are not sent; the
        /// main right panel is refilled with the current movement and then selected.
        /// </summary>
        public void FecharMethod()
        {
            _seletorDireito.Voltar();
            _seletorDireito.Get<PainelDireitoOrdemServico>().Preencher(Movimentacao);
            _seletorDireito.Selecionar<PainelDireitoOrdemServico>();

        }

        public void Load()
        {
        }

        /// <summary>
        /// Disposes only the list currently held in Objetos.
        /// </summary>
        public void UnLoad()
        {
            Objetos.Dispose();
        }

        /// <summary>
        /// Leaving this panel is never blocked.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }
    }
}
