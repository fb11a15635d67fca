/*
 * Shows a read-only summary of one popular-pharmacy request. The DTO and, optionally, edit
 * callbacks arrive as navigation parameters from the list. The summary copies the request's items
 * into a list and totals the sale value and the amounts subsidised for the health ministry and the
 * patient. Its edit command closes the summary and then runs the list's own edit.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class FarmaciaPopularResumoViewModel : NavigationBase
    {
        public FarmaciaPopularResumoViewModel() : base("")
        {
            ItensAutorizados = new Lista<ItemFarmaciaPopularDto>();
            // The handler is removed again in Dispose.
            ParametroInformado += OnParametroInformado;

            Titulo = "Resumo da solicitação";
        }

        private void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            // The DTO must be present, because Dto.Itens is read below.
            Dto = navigationParameters["dto"] as FarmaciaPopularDto;

            var editar = navigationParameters["editar"] as Func<System.Threading.Tasks.Task>;
            var podeEditar = navigationParameters["podeEditar"] as Func<bool>;

            // Without both callbacks EditarCommand stays null, so editing is only offered when the
            // caller supplies it.
            if (editar.IsNotNull() && podeEditar.IsNotNull())
            {
                EditarCommand = new AsyncCommand(() =>
                {
                    // The summary closes before the edit view opens, so the edit does not open on
                    // top of it.
                    FecharView();
                    return editar();
                }, podeEditar);
            }

            ItensAutorizados.Adicionar(Dto.Itens);

            // Each total is a plain sum over the items. For example, sale totals of 10.00 and 5.50
            // give TotalVenda 15.50.
            TotalVenda = ItensAutorizados.Itens.Sum(x => x.TotalPrecoVendaApresentacao);
            TotalMS = ItensAutorizados.Itens.Sum(x => x.ValorPrecoSubsidiadoMs);
            TotalPaciente = ItensAutorizados.Itens.Sum(x => x.ValorPrecoSubsidiadoPaciente);
        }

        #region Editar

        public ICommand EditarCommand
        {
            get { return GetProperty(() => EditarCommand); }
            set { SetProperty(() => EditarCommand, value); }
        }

        #endregion

        #region Dto

        public FarmaciaPopularDto Dto
        {
            get { return GetProperty(() => Dto); }
            set { SetProperty(() => Dto, value); }
        }

        #endregion

        #region Totalizador

        public decimal TotalVenda
        {
            get { return GetProperty(() => TotalVenda); }
            set { SetProperty(() => TotalVenda, value); }
        }

        public decimal TotalPaciente
        {
            get { return GetProperty(() => TotalPaciente); }
            set { SetProperty(() => TotalPaciente, value); }
        }

        public decimal TotalMS
        {
            get { return GetProperty(() => TotalMS); }
            set { SetProperty(() => TotalMS, value); }
        }

        #endregion

        #region Mvvm

        public Lista<ItemFarmaciaPopularDto> ItensAutorizados { get; set; }

        public override void Dispose()
        {
            // The handler is unsubscribed and the owned list is disposed before the base cleanup
            // runs.
            ParametroInformado -= OnParametroInformado;

            ItensAutorizados.Dispose();

            base.Dispose();
        }

        #endregion
    }
}
