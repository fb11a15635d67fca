/*
 * Lists TanqueDto records and adds two commands. Each loads one large page of active records
 * through the service channel. Back on the main thread, it hides the loader, reports a fault or an
 * empty result, and otherwise navigates to an editing view. BicoDto items go to
 * EditarBicoFichaView unchanged. Tanques go to AjustarVolumesFichaView as AjusteVolumeDto rows
 * prefilled with their last recorded volume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.TanquesBombasBicos.Views;
using Prism.Regions;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class TanqueListaViewModel : ListaEntity<TanqueDto, TanqueViewModel, ITanqueModuleService, Tanque>
    {
        private readonly IWService _service;
        public TanqueListaViewModel(ISessao sessao, IWService service, IEntityAtivos<TanqueDto, ITanqueModuleService> ativos, IEntityInativos<TanqueDto, ITanqueModuleService> inativos) : base(sessao, typeof(TanqueFichaAdicionarView).Name, typeof(TanqueFichaAtualizarView).Name, ativos, inativos)
        {
            _service = service;

            // Each command is enabled by an Atualizar permission check on its own entity: Bico for
            // EditarBicoCommand and Tanque for AjustarVolumesCommand.
            EditarBicoCommand = new AsyncCommand(EditarBicos, PodeEditarBicos, false);
            AjustarVolumesCommand = new AsyncCommand(AjustarVolumes, PodeAjustarVolumes, false);
        }

        public override bool PodeEditar()
        {
            // Under PAF, editing also needs either a logged company state with no profile or a
            // logged-in support user. Outside PAF, only the base rule applies.
            return base.PodeEditar() && (!DadosSistema.IsPaf || !DadosSistema.UFEmpresaLogada.TemPerfil || DadosSistema.UsuarioSuporteLogado);
        }

        private async Task EditarBicos()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // Page 1 with a size of short.MaxValue (32767) brings up to 32767 active records in a
            // single request.
            await _service.Canal<IBicoModuleService, Task<PaginaEntityDto>>(
                    service => service.PesquisarAtivosAsync(string.Empty, 1, short.MaxValue))
                .ContinueWith(task => ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // OfType keeps only BicoDto items and is lazy, so the sequence is evaluated
                    // when it is checked here and again when the target view enumerates it.
                    var bicos = task.Result.Lista.OfType<BicoDto>();

                    if (!bicos.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma(
                            "Não existem bicos cadastrados ou ativos!",
                            false);

                        return;
                    }

                    Navegar("EditarBicoFichaView", navigationResult => { }, new NavigationParameters
                    {
                        {"IEnumerable", bicos}
                    });
                }));
        }

        private bool PodeAjustarVolumes()
        {
            return DadosSistema.VerificarPermissao<Tanque, Atualizar>();
        }

        private async Task AjustarVolumes()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The last adjustments are fetched and held before the tanque search, then matched per
            // tanque when the rows are built.
            var ajustesVolume = _service.Canal<ITanqueModuleService, IEnumerable<AjusteVolumeTanqueDto>>(service => service.ObterUltimoAjusteVolume());

            await _service.Canal<ITanqueModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(string.Empty, 1, short.MaxValue))
                .ContinueWith(task => ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    var tanques = task.Result.Lista.OfType<TanqueDto>();

                    if (!tanques.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma(
                            "Não existem tanques cadastrados ou ativos!",
                            false);

                        return;
                    }

                    // Each tanque becomes a row whose Quantidade is the Volume of the adjustment
                    // with the same TanqueReferencia. It falls back to 0 when the list is null or
                    // has no match. For example, tanque Id 7 with a last adjustment of 1500 starts
                    // at 1500, and a tanque with none starts at 0.
                    Navegar("AjustarVolumesFichaView", navigationResult => { }, new NavigationParameters
                    {
                        {"IEnumerable", tanques.Select(x=> new AjusteVolumeDto
                        {
                            TanqueReferencia = x.Id,
                            Numero = x.Numero,
                            Descricao = x.Descricao,
                            CapacidadeNominal = x.CapacidadeNominal,
                            Quantidade = ajustesVolume?.FirstOrDefault(y=>y.TanqueReferencia.Equals(x.Id))?.Volume ?? 0m
                        })}
                    });
                }));
        }

        private bool PodeEditarBicos()
        {
            return DadosSistema.VerificarPermissao<Bico, Atualizar>();
        }

        public System.Windows.Input.ICommand EditarBicoCommand { get; set; }
        public System.Windows.Input.ICommand AjustarVolumesCommand { get; set; }
    }
}
