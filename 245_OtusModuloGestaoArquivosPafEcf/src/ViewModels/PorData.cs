/*
 * Date-range mode of the Redução Z tab. Its dates are set to the current moment when projected.
 * AtualizarDto copies both dates into the shared ArquivoReducaoZ and clears isPorCrz before the
 * base update, which marks the DTO as date-based for the service call.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.GestaoArquivosPafEcf.Views;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class PorData : ViewModelDtoBase<ArquivoReducaoZ>, ITipo
    {
        public PorData(ArquivoReducaoZ dto)
            : base(dto)
        {
            // Code 2 and its text identify this option in the tab's list of modes.
            Codigo = 2;
            Descricao = "Por Data";
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }
        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }
        public int Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // DateTime.Now includes the time, so an untouched range starts with both ends equal.
            DataInicial = DateTime.Now;
            DataFinal = DateTime.Now;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoRefinado = dto as ArquivoReducaoZ;
            // A DTO of any other type is ignored without error.
            if (HelperObject.IsNull(dtoRefinado))
                return;

            dtoRefinado.DataInicial = DataInicial;
            dtoRefinado.DataFinal = DataFinal;
            // The ficha view model passes this flag as isPorCrz to GerarArquivoReducaoZ.
            dtoRefinado.isPorCrz = false;

            base.AtualizarDto(ref dtoRefinado);
        }
    }
}
