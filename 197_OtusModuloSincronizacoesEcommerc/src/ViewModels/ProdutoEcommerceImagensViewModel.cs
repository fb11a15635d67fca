/*
 * Manages the product's image list for the images tab. It shows images decoded from the DTO,
 * merges in images fetched from the remote service, lets the user add files or remove entries, and
 * writes both lists back into the DTO. ProjectedAsViewModel fills Imagens and ImagensExcluidas
 * from the DTO, then starts the remote fetch on a background thread, and that fetch adds its
 * results on the main thread through ThreadPrincipal. Removed items move to ImagensExcluidas,
 * whose file names AtualizarDto saves as ImagensExcluir.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceImagensViewModel : ViewModelDtoBase<ProdutoSincronizacaoEcommerceDto>
    {
        /// <summary>
        /// Used only by ObterImagens to request the images for the product reference.
        /// </summary>
        private readonly IWService _service;

        public Lista<ImagemViewModel> Imagens
        {
            get { return GetProperty(() => Imagens); }
            set { SetProperty(() => Imagens, value); }
        }

        /// <summary>
        /// Holds removed images; only their FileName is saved, so entries restored from the DTO
        /// carry a null bitmap.
        /// </summary>
        public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();

        public ProdutoEcommerceImagensViewModel(ProdutoSincronizacaoEcommerceDto dto, IWService service) : base(dto)
        {
            _service = service;
            CarregarImagemCommand = new DelegateCommand(CarregarImagem);
            RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
        }

        private void CarregarImagem()
        {
            var ofd = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione uma imagem",
                Filter = @"Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png|Todos Arquivos (*.*)|*.*",
                Multiselect = true
            };

            if (ofd.ShowDialog() != DialogResult.OK) return;

            foreach (var file in ofd.FileNames)
            {
                // Each selected file is read whole, and its full path becomes the FileName that is
                // saved if the image is removed later.
                var bitmap = HelperImage.ToBitmapSource(File.ReadAllBytes(file));
                Imagens.Adicionar(new ImagemViewModel(bitmap, file));
            }
        }

        /// <summary>
        /// The item is moved rather than dropped so that its FileName reaches ImagensExcluir on
        /// save.
        /// </summary>
        private void RemoverImagem(ImagemViewModel obj)
        {
            Imagens.Remover(obj);
            ImagensExcluidas.Adicionar(obj);
        }

        public override void ProjectedAsViewModel()
        {
            // Exclusions already saved in the DTO are carried over as name-only entries, so the
            // next AtualizarDto writes them out again.
            ImagensExcluidas.Adicionar(Dto.ImagensExcluir.Select(imagem => new ImagemViewModel(null, imagem)));

            Imagens = new Lista<ImagemViewModel>();
            foreach (var imagem in Dto.Imagens)
            {
                // Stored images are compressed bytes, so they are decompressed before decoding,
                // and they get an empty FileName.
                var bitmap = HelperImage.ToBitmapSource(HelperImage.Decompress(imagem));
                Imagens.Adicionar(new ImagemViewModel(bitmap, string.Empty));
            }

            // Runs after Imagens is filled, so fetched images can be compared against the stored
            // ones.
            ObterImagens(Dto.ProdutoEmpresaReferencia);
        }

        private void ObterImagens(string produtoEmpresaReferencia)
        {
            LoaderProcessoService.MostrarLoader("Obtendo imagens...");

            // The loader shown above is hidden in the finally block on the main thread, whether
            // the fetch succeeds or fails.
            new Thread(async () => 
            {
                try
                {
                    var imagens =
                        await
                            _service.Canal<ISincronizacaoEcommerceModuleService, Task<IEnumerable<ImagemEcommerceDto>>>(
                                service => service.ObterImagens(produtoEmpresaReferencia));

                    ThreadPrincipal.Executar(() =>
                    {
                        foreach (var imagem in imagens)
                        {
                            var x = new ImagemViewModel(HelperImage.ToBitmapSource(imagem.Image), imagem.FileName);

                            // A fetched image is skipped when its bitmap bytes equal those of any
                            // image already listed, so images that were already stored do not
                            // appear twice.
                            var sequenceEquals =
                                Imagens.Existe(x1 => HelperImage.ToArrayByte(x1.Imagem).SequenceEqual(HelperImage.ToArrayByte(x.Imagem)));

                            if (sequenceEquals == false)
                            {
                                // Only names from Dto.ImagensExcluir are checked, not items
                                // removed during this session.
                                var existeExclude = HelperBool.In(imagem.FileName, Dto.ImagensExcluir.ToArray());
                                if (existeExclude == false)
                                {
                                    Imagens.Adicionar(x);
                                }
                            }
                        }});
                }
                catch (Exception e)
                {
                    // Failures are reported on the main thread, because the exception dialog is UI
                    // work.
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        /// <summary>
        /// Writes only when the target is a ProdutoSincronizacaoEcommerceDto; for any other type it
        /// returns without changes and without calling the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var x = dto as ProdutoSincronizacaoEcommerceDto;

            if (x == null)
            {
                return;
            }

            // Every listed image, fetched ones included, is recompressed, and the result replaces
            // the DTO's stored list.
            x.Imagens = Imagens.Itens.Select(x1 => HelperImage.Compress(x1.Imagem)).ToListEmptyWhenNull();
            // Each entry is a removed item's FileName: a path for added files, the service's file
            // name for fetched images, or an empty string for images that came from the DTO.
            x.ImagensExcluir = ImagensExcluidas.Itens.Select(x1 => x1.FileName).ToListEmptyWhenNull();

            base.AtualizarDto(ref x);
        }

        public ICommand CarregarImagemCommand { get; set; }

        public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }
    }
}
