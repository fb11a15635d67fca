/*
 * Loads the images and files attached to a lodging record through the module service and adds them
 * to the panel's bound collections. Each attachment is skipped if its content already appears in
 * the collection or its file name is in the record's excluded-attachment list. Collection changes,
 * error display and hiding the loader all run on the main thread. The remaining members are small
 * callbacks for filtering lodgings, querying by date and checking room groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public partial class PainelFichaHospedagem : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Declared async void, so callers cannot await it; any exception is caught here rather
        /// than propagated.
        /// </summary>
        private async void ExecutarPesquisaImagens(string hospedagemReferencia)
        {
            try
            {
                var imagens = await _service.Canal<IHospedagemModuleService, Task<IEnumerable<AnexoHospedagemDto>>>(service => service.ObterImagens(hospedagemReferencia));

                // The service call completes off the UI thread, so the bound collection is only
                // changed inside this main-thread callback.
                ThreadPrincipal.Executar(() =>
                {
                    foreach (var item in imagens)
                    {
                        var adicionar = new ImagemViewModel(HelperImage.ToBitmapSource(item.Image), item.FileName, HelperDate.FormatarData(item.DataCriacao, FormatoData.DataHora));

                        // Both bitmaps are turned back into byte arrays, so an identical picture
                        // is skipped even when its file name differs.
                        if (Imagens.Existe(x => HelperImage.ToArrayByte(x.Imagem).SequenceEqual(HelperImage.ToArrayByte(adicionar.Imagem)))) continue;
                        // Only image exclusions are checked here; a file name matching any removed
                        // image attachment is dropped.
                        if (HelperBool.In(item.FileName, HospedagemDto.AnexosExluidos.Where(x => x.IsImage).Select(anexos => anexos.FileName).ToArray())) continue;

                        Imagens.Adicionar(adicionar);
                    }
                });
            }
            catch (Exception e)
            {
                ThreadPrincipal.Executar(() => HelperException.ShowLastException(e, "", false, false));
            }
            finally
            {
                // Runs after success or failure, so the loader is hidden on both paths.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        private async void ExecutarPesquisaArquivos(string hospedagemReferencia)
        {
            try
            {
                var arquivos = await _service.Canal<IHospedagemModuleService, Task<IEnumerable<AnexoHospedagemDto>>>(service => service.ObterArquivos(hospedagemReferencia));

                ThreadPrincipal.Executar(() =>
                {
                    foreach (var item in arquivos)
                    {
                        var adicionar = new ArquivoViewModel(item.Arquivo, item.FileName, item.NomeArquivo, HelperDate.FormatarData(item.DataCriacao, FormatoData.DataHora));
                        
                        // Files are compared by raw byte content, not by name.
                        if (Arquivos.Existe(x => x.Arquivo.SequenceEqual(adicionar.Arquivo))) continue;
                        // Uses the non-image exclusions, mirroring the image search above.
                        if (HelperBool.In(item.FileName, HospedagemDto.AnexosExluidos.Where(x => !x.IsImage).Select(anexo => anexo.FileName).ToArray())) continue;

                        Arquivos.Adicionar(adicionar);
                    }
                });

            }
            catch (Exception e)
            {
                ThreadPrincipal.Executar(() => HelperException.ShowLastException(e, "", false, false));
            }
            finally
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        private bool NaoEhHospedagemSelecionada(HospedagemDto x)
        {
            // Used as a filter to leave out the lodging currently open in this panel.
            return x.Id != HospedagemDto.Id;
        }

        private bool HospedagemEstaNoPeriodoDefinido(HospedagemDto x)
        {
            // Compares the lodging's expected check-in and check-out against the panel's selected
            // date range.
            return VerificarPeriodos(x.DataPrevisaoCheckIn, x.DataPrevisaoCheckOut,
                                         DataInicialHospedagem, DataFinalHospedagem);
        }

        private Task<IEnumerable<HospedagemDto>> ObterHospedagensPorData(IHospedagemModuleService x)
        {
            // Queries with the panel's start and end dates.
            return x.ObterHospedagensPorData(DataInicialHospedagem, DataFinalHospedagem, 99, true);
        }

        private bool QuartoEstaHabilitadoParaUso(AgrupamentoQuartoDto x)
        {
            // True when any price period has a price entry for exactly the current guest count;
            // with entries for 1 and 2 guests and QuantidadeHospedes = 3, this returns false.
            return x.PeriodosPrecos.Any(y => y.PrecoPorQuantidadeHospede.Select(j => j.QuantidadeHospede).Contains(QuantidadeHospedes));
        }

        private void HospedagemAlterada(QuartoDisponivel x)
        {
            // Lets ItemPropertyChanged react whenever a property on this available room changes.
            x.PropertyChanged += ItemPropertyChanged;
        }
    }
}
