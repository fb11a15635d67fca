/*
 * Builds the saída list's attachment viewer and its copy action. For the selected movement it
 * fetches, one awaited service call at a time, the with-margin and without-margin images of each
 * object and the images of each animal. It turns them into image and file view models and
 * navigates to the attachment view with those lists as parameters. Copying a movement calls the
 * module service and then refreshes the grid.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        protected override async Task ExecutarVisualizarFicha()
        {
            try
            {
                MovimentacaoDto dto;
                MovimentacaoBaseDto movimentacaoDto = await ObterDtoItemSelecionado();
                // If the selected item's DTO is not a MovimentacaoDto, dto is null and reading
                // dto.Objetos throws, so the catch below shows a dialog instead of navigating.
                dto = movimentacaoDto as MovimentacaoDto;
                var anexos = new Lista<AnexoObjetoDto>();
                var imagens = new Lista<AnexoObjetoDto>();
                var imagensAnimal = new Lista<ImagemAnimalDto>();
                // Each object costs two sequential service calls and each animal one, so a
                // movement with 3 objects and 2 animals makes 8 round trips before the view opens.
                foreach (MovimentacaoObjetoDto movimentacaoObjetoDto in dto.Objetos)
                {
                    var anexoDto = await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>(x => x.ObterImagensComMargem(movimentacaoObjetoDto.MovimentacaoObjetoId));
                    anexos.Adicionar(anexoDto);
                    var imagemDto = await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>(x => x.ObterImagensSemMargem(movimentacaoObjetoDto.MovimentacaoObjetoId));
                    imagens.Adicionar(imagemDto);
                }

                foreach (MovimentacaoAnimalDto movimentacaoAnimalDto in dto.Animais)
                {
                    var imagemAnimalDto = await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<ImagemAnimalDto>>>(x => x.ObterImagensAnimal(movimentacaoAnimalDto.MovimentacaoAnimalId));
                    imagensAnimal.Adicionar(imagemAnimalDto);
                }

                // Imagens and Arquivos are replaced, not appended to, so each viewing starts from
                // empty lists; the with-margin results gathered in anexos become image entries
                // here.
                Imagens = new Lista<ImagemViewModel>();
                foreach (var imagem in anexos.Itens)
                {
                    ImagemViewModel imagemViewModel = new ImagemViewModel(HelperImage.ToBitmapSource(imagem.Image), imagem.FileName, HelperDate.FormatarData(imagem.DataCriacao));
                    Imagens.Adicionar(imagemViewModel);
                }

                // The without-margin results gathered in imagens become file entries, built from
                // their Arquivo content and the two name fields.
                Arquivos = new Lista<ArquivoViewModel>();
                foreach (var arquivoDto in imagens.Itens)
                {
                    ArquivoViewModel arquivoViewModel = new ArquivoViewModel(arquivoDto.Arquivo, arquivoDto.FileName, arquivoDto.NomeArquivo, HelperDate.FormatarData(arquivoDto.DataCriacao));
                    Arquivos.Adicionar(arquivoViewModel);
                }

                // Animal images are appended after the object images, so object images come first
                // in the viewer.
                foreach (var imagemAnimalDto in imagensAnimal.Itens)
                {
                    ImagemViewModel imagemViewModel = new ImagemViewModel(HelperImage.ToBitmapSource(imagemAnimalDto.Image), imagemAnimalDto.FileName, HelperDate.FormatarData(imagemAnimalDto.DataCriacao));
                    Imagens.Adicionar(imagemViewModel);
                }

                var parameters = new Prism.Regions.NavigationParameters {{"ItemModuloCreator", 42}};
                // The view receives the item lists themselves, not the Lista wrappers.
                parameters.Add("Imagens", Imagens.Itens);
                parameters.Add("Arquivos", Arquivos.Itens);

                Navegar("VisualizarAnexoFichaView", navigationResult => { }, parameters);
            }
            catch (System.Exception ex)
            {
                // Any exception from a service call, conversion or navigation ends here as a
                // message dialog, and Imagens or Arquivos may be left partly filled.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false,
                    System.Windows.HorizontalAlignment.Center);
            }
        }

        protected override async Task ExecutarCopiarMovimentacaoPara()
        {
            // ContinueWith with default options runs AtualizarGrid once the copy task ends,
            // whether it completed or faulted; ItemSelecionado must be non-null when the lambda
            // runs.
            await _service.Canal(s => s.CopiarMovimentacaoPara(ItemSelecionado.CodigoCopia)).ContinueWith((x => AtualizarGrid()));
        }
    }
}
