/*
 * Edits one product grade for e-commerce sync. ProjectedAsViewModel copies the grade DTO into
 * bindable properties, line view models and decoded images, then starts a background fetch of the
 * grade's stored images from the sync service. Users add images from disk or remove them, and
 * removed ones move to ImagensExcluidas. AtualizarDto writes everything back, compressing each
 * image and sending the names of removed images for deletion. Imagens is also filled by the
 * background fetch, which reaches it only through ThreadPrincipal.
 */
namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
    using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using HelperImage = MelriRa.Infrastructure.Crosscutting.Helper.HelperImage;
    using ICommand = System.Windows.Input.ICommand;

    public class ProdutoEcommerceGradeFichaManutencaoDetalhe : FichaManutencaoDetalheBase<GradeProdutoSincronizacaoEcommerceDto>
    {
        #region ctor

        public ProdutoEcommerceGradeFichaManutencaoDetalhe(GradeProdutoSincronizacaoEcommerceDto dto)
            : base(dto)
        {
            CarregarImagemCommand = new DelegateCommand(CarregarImagem);
            RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
            Imagens = new Lista<ImagemViewModel>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Holds images the user removed until AtualizarDto turns their file names into
        /// ImagensExcluir.
        /// </summary>
        public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();

        #endregion

        #region Methods

        /// <summary>
        /// Moves the image rather than dropping it, so its file name can still be sent for deletion
        /// on save.
        /// </summary>
        private void RemoverImagem(ImagemViewModel obj)
        {
            Imagens.Remover(obj);
            ImagensExcluidas.Adicionar(obj);
        }

        private void CarregarImagem()
        {
            var dialog = new OpenFileDialog()
            {
                FileName = "",
                Title = "Selecione uma imagem",
                Filter =
                        "Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png|Todos Arquivos (*.*)|*.*",
                Multiselect = true
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Each selected file is read whole and added with its full path as the file name,
                // which is what ImagensExcluir receives if the image is later removed.
                foreach (var fileName in dialog.FileNames)
                {
                    var bmp = HelperImage.ToBitmapSource(File.ReadAllBytes(fileName));

                    Imagens.Adicionar(new ImagemViewModel(bmp, fileName));
                }
            }
        }

        #endregion

        #region PropertiesView

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public Lista<ImagemViewModel> Imagens
        {
            get { return GetProperty(() => Imagens); }
            set { SetProperty(() => Imagens, value); }
        }

        public Lista<ProdutoEcommerceGradeLinhaViewModel> Linhas
        {
            get { return GetProperty(() => Linhas); }
            set { SetProperty(() => Linhas, value); }
        }

        public int Ordem { get; set; }

        public string ProdutoEmpresaReferencia { get; set; }

        public string GradeColunaReferencia { get; set; }

        #endregion

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            GradeColunaReferencia = Dto.GradeColunaReferencia;
            ProdutoEmpresaReferencia = Dto.ProdutoEmpresaReferencia;
            Ordem = Dto.Ordem;

            // Linhas is rebuilt from the DTO each time this runs, replacing any earlier line view
            // models.
            Linhas = new Lista<ProdutoEcommerceGradeLinhaViewModel>();
            foreach (var item in Dto.Linhas)
                Linhas.Adicionar(new ProdutoEcommerceGradeLinhaViewModel(item));

            // Images embedded in the DTO are stored compressed, so they are decompressed before
            // conversion, and they carry no file name.
            foreach (var imagem in Dto.Imagens)
                Imagens.Adicionar(new ImagemViewModel(HelperImage.ToBitmapSource(HelperImage.Decompress(imagem)), null));

            // Must run after the reference fields are set above, since the fetch reads
            // ProdutoEmpresaReferencia and GradeColunaReferencia.
            ObterImagens();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var grade = dto as GradeProdutoSincronizacaoEcommerceDto;

            // A DTO of any other type is left untouched, and the base update is skipped too.
            if (grade == null)
                return;

            grade.Ativo = Ativo;
            grade.Descricao = Descricao;
            grade.GradeColunaReferencia = GradeColunaReferencia;
            grade.ProdutoEmpresaReferencia = ProdutoEmpresaReferencia;
            grade.Ordem = Ordem;
            // Every listed image, whether fetched, embedded or loaded from disk, is sent back
            // compressed, mirroring the Decompress done when loading.
            grade.Imagens = Imagens.Itens.Select(x => HelperImage.Compress(x.Imagem)).ToListEmptyWhenNull();
            grade.ImagensExcluir = ImagensExcluidas.Itens.Select(x => x.FileName).ToListEmptyWhenNull();
            // Each line builds a fresh DTO through ObterDto.
            grade.Linhas = Linhas.Itens.Select(item => item.ObterDto()).ToListEmptyWhenNull();

            // Base fields are written last, after the grade-specific ones.
            base.AtualizarDto(ref grade);
        }

        private void ObterImagens()
        {
            // The loader is shown on the calling thread and hidden in the finally block on the
            // main thread, so it closes after both success and failure.
            LoaderProcessoService.MostrarLoader("Obtendo imagens...");
            // The service call runs off the UI thread; results and errors are passed back through
            // ThreadPrincipal before they touch Imagens or show a dialog.
            var thread = new Thread(async () =>
            {
                try
                {
                    var imagens = await DadosSistema.GetService().Canal<ISincronizacaoEcommerceModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce.ImagemEcommerceDto>>>(
                        service => service.ObterImagensGrade(ProdutoEmpresaReferencia, GradeColunaReferencia));

                    ThreadPrincipal.Executar(() =>
                    {
                        foreach (var imagem in imagens)
                        {
                            var img = new ImagemViewModel(HelperImage.ToBitmapSource(imagem.Image), imagem.FileName);
                            // Skips an image whose bytes equal any already listed one; for
                            // example, a fetched image identical to one decoded from Dto.Imagens
                            // is not added twice. Each check converts both images to byte arrays.
                            if (!Imagens.Existe(x => HelperImage.ToArrayByte(x.Imagem).SequenceEqual(HelperImage.ToArrayByte(img.Imagem))))
                                Imagens.Adicionar(img);

                        }
                    });
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        HelperException.ShowLastException(e, "", false, false);
                    });
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            });

            thread.Start();
        }

        #region Commands

        public ICommand CarregarImagemCommand { get; set; }
        public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }

        #endregion
    }
}
