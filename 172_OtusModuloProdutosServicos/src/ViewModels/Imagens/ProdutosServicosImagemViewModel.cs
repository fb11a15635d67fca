/*
 * Holds the view models behind the product image screen. ProdutosServicosImagemViewModel keeps the
 * ProdutoServicoEmpresaDto and supplies list and record titles. ImagemViewModel turns the stored
 * compressed image into a BitmapSource for the tab.
 */
using System;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using DevExpress.XtraPrinting;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MoreLinq;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Imagens
{
    public class ProdutosServicosImagemViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>, IViewModelPrincipal
    {
        public ProdutosServicosImagemViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(
            produtoServicoEmpresaDto)
        {
            ProdutoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        /// <summary>
        /// Uses ProdutoServicoEmpresaDtoNull so ProdutoServicoEmpresaDto is never null when built
        /// without arguments.
        /// </summary>
        public ProdutosServicosImagemViewModel()
        {
            ProdutoServicoEmpresaDto = new ProdutoServicoEmpresaDtoNull();
        }

        public override void ProjectedAsViewModel()
        {
         
        }
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresaDto
        {
            get { return GetProperty(() => ProdutoServicoEmpresaDto); }
            set { SetProperty(() => ProdutoServicoEmpresaDto, value); }
        }

        /// <summary>
        /// Throws on every call; the form for this screen is ProdutosServicosImagemFormulario,
        /// built by the ficha view model.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            throw new NotSupportedException();
        }

        public string ToTituloLista() => "Imagem";

        /// <summary>
        /// Reads ProdutoServicoEmpresaDto.ProdutoServico.Descricao, so the title follows the
        /// product or service being shown.
        /// </summary>
        public string ToTituloFicha() => $"Imagem de: {ProdutoServicoEmpresaDto.ProdutoServico.Descricao}";
    }

    public class ImagemViewModel : ViewModelBase<ProdutoServicoEmpresaDto>, IViewModelInformacaoAba
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public ImagemViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(produtoServicoEmpresaDto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        /// <summary>
        /// Services read Servico.Imagem and products read Produto?.Imagem. A missing image, or a
        /// missing Produto, gives a null Imagem through the null-conditional chain instead of an
        /// exception.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Imagem = _produtoServicoEmpresaDto.ProdutoServico.IsServico
                ? _produtoServicoEmpresaDto.ProdutoServico.Servico.Imagem?.Decompress()?.ToBitmapSource()
                : _produtoServicoEmpresaDto.ProdutoServico.Produto?.Imagem?.Decompress()?.ToBitmapSource();
        }

        /// <summary>
        /// An auto-property, so unlike the Dto-backed properties its setter raises no change
        /// notification.
        /// </summary>
        public BitmapSource Imagem { get; set; }

        /// <summary>
        /// Always reports valid, since the tab has nothing to edit.
        /// </summary>
        public override bool Valido { get { return true; } }
        public string Titulo { get { return "IMAGEM"; } }
        public string SubTitulo { get { return "Foto"; } }
    }

}
