/*
 * Handles the media tab of a Shopee listing. Images picked from disk are uploaded one at a time
 * through the Shopee API service and added to Imagens, up to nine in total. A single MP4 video is
 * checked locally for size, duration and resolution before it is uploaded. ProjectedAsViewModel
 * loads the images and video fields from the DTO, and AtualizarDto writes them back. The tab is
 * valid once it has at least one image, and selecting an image copies its URL into LinkShopee.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Anuncios;
using Microsoft.Win32;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeImagensViewModel : ViewModelDtoBase<AnuncioDto>
{
    /// <summary>
    /// Kept so that Dispose can end the selection-change subscription made in the constructor.
    /// </summary>
    private readonly IDisposable _whenAlterouItemSelecionadoSubscription;

    public Lista<ImagemAnuncioDto> Imagens { get; set; } = new();

    public AnuncioShopeeImagensViewModel(AnuncioDto dto) : base(dto)
    {
        RemoverImagemCommand = new DelegateCommand<object>(RemoverImagem);
        RemoverVideoCommand = new DelegateCommand(RemoverVideo);
        // Both fetch commands are async and gated: images can be fetched while fewer than nine are
        // stored, and a video while VideoUrl is empty.
        BuscarImagensCommand = new AsyncCommand(BuscarImagens, PodeBuscarImagem);
        BuscarVideoCommand = new AsyncCommand(BuscarVideo, PodeBuscarVideo);

        _whenAlterouItemSelecionadoSubscription = Imagens.WhenAlterouItemSelecionado.Subscribe(_ =>
        {
            LinkShopee = Imagens.ItemSelecionado?.Url.ToStringEmptyWhenNull();
        });
    }

    private async Task BuscarVideo()
    {
        OpenFileDialog dialog = new()
        {
            Multiselect = false,
            Filter = "Vídeos|*.mp4",
            Title = $"Selecione um vídeo (MP4, até 30MB, entre 10s e 60s, máx. 1280x1280)"
        };

        // A cancelled dialog returns before any validation or upload.
        if (dialog.ShowDialog() != true) return;

        if (!ValidarVideo(dialog)) return;

        // The loader is shown only after validation passes; the finally block hides it even if the
        // upload throws.
        LoaderProcessoService.MostrarLoader("Enviando vídeo...");

        try
        {
            VideoCreationResponse resultado = await DadosSistema.GetShopeeApiService().ProcessarVideoAsync(dialog.FileName);

            // Only the response entries tagged for region BR are used; the upload id is kept so it
            // can be written to the DTO.
            VideoUrl = resultado.video_info.video_url_list.FirstOrDefault(x => x.video_url_region == "BR").video_url;
            ThumbnailUrl = resultado.video_info.thumbnail_url_list.FirstOrDefault(x => x.image_url_region == "BR").image_url;
            VideoUploadId = resultado.video_upload_id;
        }
        finally
        {
            LoaderProcessoService.EsconderLoader();
        }
    }

    private bool ValidarVideo(OpenFileDialog dialog)
    {
        FileInfo fileInfo = new(dialog.FileName);

        // 30 * 1024 * 1024 is 31,457,280 bytes. Larger files are refused before MediaToolkit reads
        // any metadata.
        if (fileInfo.Length > 30 * 1024 * 1024)
        {
            DialogoFactory.MostrarDialogoConfirma($"O vídeo deve ter no máximo 30MB.", false, HorizontalAlignment.Center);
            return false;
        }

        var mediaFile = new MediaToolkit.Model.MediaFile { Filename = fileInfo.FullName };
        using var engine = new MediaToolkit.Engine();
        engine.GetMetadata(mediaFile);

        double duracao = mediaFile.Metadata.Duration.TotalSeconds;
        // FrameSize is read as width x height. For example, "1920x1080" gives 1920 and 1080 and
        // fails the 1280 limit below, while a 720x1280 portrait video passes.
        string[] resolucao = mediaFile.Metadata.VideoData.FrameSize.Split('x');
        int largura = int.Parse(resolucao[0]);
        int altura = int.Parse(resolucao[1]);

        // Both bounds are inclusive: 10.0s and 60.0s pass, while 9.5s is rejected and the duration
        // is shown with one decimal.
        if (duracao < 10 || duracao > 60)
        {
            DialogoFactory.MostrarDialogoConfirma($"A duração do vídeo deve estar entre 10 e 60 segundos. ({duracao:F1}s)", false, HorizontalAlignment.Center);
            return false;
        }

        if (largura > 1280 || altura > 1280)
        {
            DialogoFactory.MostrarDialogoConfirma($"A resolução máxima permitida é 1280x1280 (atual: {largura}x{altura}).", false, HorizontalAlignment.Center);
            return false;
        }

        return true;
    }

    private async Task BuscarImagens()
    {
        OpenFileDialog dialog = new()
        {
            Multiselect = true,
            Filter = "Imagens|*.jpg;*.jpeg;*.png;*.webp;",
            Title = "Selecione até 9 imagens"
        };

        if (dialog.ShowDialog() == true)
        {
            try
            {
                var imagens = new List<ImagemAnuncioDto>();

                LoaderProcessoService.MostrarLoader("Enviando imagens...");

                // ContadorImagens leaves room only up to nine images. With 4 stored and 8 picked,
                // only the first 5 files are uploaded, in dialog order.
                foreach (var imagemPath in dialog.FileNames.Take(ContadorImagens()).ToList())
                {
                    var resultado = await DadosSistema.GetShopeeApiService().CarregarImagemAsync(imagemPath);

                    imagens.Add(new ImagemAnuncioDto
                    {
                        Url = resultado,
                        Id = resultado.Replace("https://cf.shopee.com.br/file/", "")
                    });
                }

                LoaderProcessoService.EsconderLoader();

                // The batch is added only after every upload succeeds. If an upload throws,
                // Imagens stays unchanged and the finally block hides the loader.
                Imagens.Adicionar(imagens);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        // This runs even after a cancelled dialog and refreshes the Valid and Error bindings.
        RaisePropertiesChanged(() => Valid, () => Error);
    }

    public string VideoUrl
    {
        get => GetProperty(() => VideoUrl);
        set => SetProperty(() => VideoUrl, value);
    }

    public string ThumbnailUrl
    {
        get => GetProperty(() => ThumbnailUrl);
        set => SetProperty(() => ThumbnailUrl, value);
    }

    public string VideoUploadId
    {
        get => GetProperty(() => VideoUploadId);
        set => SetProperty(() => VideoUploadId, value);
    }

    public override void ProjectedAsViewModel()
    {
        // Loads the DTO's images and video fields into bindable state, then refreshes the
        // validation bindings.
        Imagens.Adicionar(Dto.Imagens.Imagens);
        VideoUrl = Dto.VideoUrl;
        ThumbnailUrl = Dto.ThumbnailUrl;
        VideoUploadId = Dto.VideoUploadId;
        RaisePropertiesChanged(() => Valid, () => Error);
    }

    public override void AtualizarDto<T>(ref T dto)
    {
        // A target that is not an AnuncioDto is left untouched, and the base update is skipped
        // too.
        if (dto is not AnuncioDto anuncioDto) return;

        // Writing back Imagens.Itens carries the additions and removals made in this tab into the
        // DTO.
        anuncioDto.Imagens.Imagens = Imagens.Itens;
        anuncioDto.VideoUrl = VideoUrl;
        anuncioDto.ThumbnailUrl = ThumbnailUrl;
        anuncioDto.VideoUploadId = VideoUploadId;
        base.AtualizarDto(ref anuncioDto);
    }

    private void RemoverImagem(object obj)
    {
        Imagens.Remover(obj as ImagemAnuncioDto);

        RaisePropertiesChanged(() => Valid, () => Error);
    }

    private void RemoverVideo()
    {
        // Empty strings clear all three video fields, so PodeBuscarVideo, which checks VideoUrl,
        // allows picking another video.
        VideoUrl = "";
        ThumbnailUrl = "";
        VideoUploadId = "";
    }

    public override void Dispose()
    {
        _whenAlterouItemSelecionadoSubscription?.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Counts the free slots out of nine; it is used as the Take count so a batch never exceeds the
    /// cap.
    /// </summary>
    private int ContadorImagens() => 9 - Imagens.Itens.Count;

    private bool PodeBuscarImagem()
    {
        return Imagens.Itens.Count < 9;
    }

    private bool PodeBuscarVideo()
    {
        return VideoUrl.IsNullOrEmpty();
    }

    /// <summary>
    /// At least one image is required; Pendencies reports the same rule as a message.
    /// </summary>
    public override bool Valid => Imagens.IsNotNull() && Imagens.Numero > 0;

    public override string[] Pendencies
    {
        get
        {
            // A valid tab reports no pendencies. Otherwise the list holds the minimum-image
            // message when Imagens exists and is empty.
            if (Valid) return [];

            List<string> erros = [];

            if (Imagens.IsNotNull() && Imagens.Numero < 1)
                erros.Add("É obrigatório cadastrar no mínimo 1 imagem.");

            return erros.ToArray();
        }
    }

    public string LinkShopee
    {
        get => GetProperty(() => LinkShopee);
        set => SetProperty(() => LinkShopee, value);
    }

    public ICommand BuscarImagensCommand { get; set; }

    public ICommand BuscarVideoCommand { get; set; }

    public ICommand RemoverImagemCommand { get; set; }

    public ICommand RemoverVideoCommand { get; set; }
}
