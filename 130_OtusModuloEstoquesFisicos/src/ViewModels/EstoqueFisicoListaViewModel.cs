/*
 * List of physical stocks that also starts internal stock movements. The command path asks the
 * module service for a new movement DTO and navigates to the movement form with it. The
 * navigation-parameter path does the same right after a stock is added, setting that stock as the
 * movement's destination. Both paths require the permission to generate internal movements.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Utils;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.EstoquesFisicos.Views;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class EstoqueFisicoListaViewModel : ListaReferenciaBase<EstoqueFisicoDto, EstoqueFisicoViewModel, IEstoqueFisicoModuleService, EstoqueFisico>
    {


        /// <summary>
        /// The two view names are the add and update forms this list opens; both must match names
        /// the module registers.
        /// </summary>
        public EstoqueFisicoListaViewModel(ISessao sessao, IWService service, IEntityAtivos<EstoqueFisicoDto, IEstoqueFisicoModuleService> ativos, IEntityInativos<EstoqueFisicoDto, IEstoqueFisicoModuleService> inativos) : base(sessao, "EstoqueFisicoFichaAdicionarView", "EstoqueFisicoFichaAtualizarView", service, ativos, inativos)
        {
            GerarMovimentacaoInternaCommand = new AsyncCommand(GerarMovimentacaoInterna, PodeGerarMovimentacaoInterna);
        }



        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Read before the base handler runs so the later check sees the state the list had
            // when the parameter arrived, not one the base may set.
            StateItem estado = Itens.Estado;

            base.OnParametroInformado(sender, navigationParameters);

            // The DTO is looked up under its type name; if it is absent or of another type, the
            // cast yields null and the helper returns.
            GerarMovimentacaoInterna(navigationParameters[typeof(EstoqueFisicoDto).Name] as EstoqueFisicoDto, estado);
        }


        private async void GerarMovimentacaoInterna(EstoqueFisicoDto dto, StateItem estadoViewModel)
        {
            // Proceeds only when a DTO is present, the captured state is Adicao and the user has
            // the permission.
            if (dto.IsNull() || !(estadoViewModel is Adicao) || !PodeGerarMovimentacaoInterna())
            {
                return;
            }

            // Failures are caught and dropped, so no message appears and no navigation happens.
            try
            {
                EstoqueFisicoMovimentacaoInternaDto estoqueDto = await ObterMovimentacaoInternaDto();

                estoqueDto.Destino = dto;

                NavegarFichaMovimentacaoInterna(estoqueDto);
            }
            catch (Exception)
            {

            }       
        }

        private bool PodeGerarMovimentacaoInterna()
        {
            return DadosSistema.VerificarPermissao<EstoqueFisico, PermitirGerarMovimentacaoInternaEstoqueFisico>();
        }

        private async Task GerarMovimentacaoInterna()
        {
            // The loader is hidden in finally, so it closes whether the request succeeds or fails;
            // errors are shown through HelperException.
            LoaderProcessoService.MostrarLoader("Processando...");

            try
            {
                EstoqueFisicoMovimentacaoInternaDto estoqueDto = await ObterMovimentacaoInternaDto();

                NavegarFichaMovimentacaoInterna(estoqueDto);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private async Task<EstoqueFisicoMovimentacaoInternaDto> ObterMovimentacaoInternaDto()
        {
            return await _service.Canal<IEstoqueFisicoModuleService, Task<EstoqueFisicoMovimentacaoInternaDto>>(x => x.ObterMovimentacaoInternaDtoAsync());
        }

        private void NavegarFichaMovimentacaoInterna(EstoqueFisicoMovimentacaoInternaDto dto)
        {
            // The movement view model is passed under the key "MovimentacaoInternaViewModel"; the
            // navigation callback ignores its result.
            Navegar("MovimentacaoInternaFichaView", result => { }, new NavigationParameters { { "MovimentacaoInternaViewModel", new MovimentacaoInternaViewModel(dto, _service) } });
        }

        public ICommand GerarMovimentacaoInternaCommand { get; set; }



    }
}
