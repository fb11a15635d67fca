/*
 * Edits a contract's renewal terms. Projection keeps the start date, proposes an end date one year
 * later and lists the existing services. Changing ValorPercentual reprices each service from its
 * original value. AtualizarDto writes the dates and remaining services back. As the principal view
 * model, it also builds the renewal form through CriarFormulario.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoContratos.Wcf;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Linq;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class RenovarContratoViewModel : ViewModelDtoBase<GestaoContratoDto>, IViewModelPrincipal
    {
        public RenovarContratoViewModel()
        {
        }

        public RenovarContratoViewModel(GestaoContratoDto dto)
            : base(dto)
        {
        }

        public decimal ValorPercentual
        {
            get { return GetProperty(() => ValorPercentual); }
            set { SetProperty(() => ValorPercentual, value, CalcularDescontoPercentual); }
        }

        private void CalcularDescontoPercentual()
        {
            // Every price is recomputed from ValorOriginal rather than the current value, so
            // successive percentage changes do not compound. Each result passes through
            // HelperDecimal.ArredondarParaDuasCasasDecimais.
            foreach (var servico in ServicosContrato.Itens)
                servico.ServicoContrato.Valor = HelperDecimal.ArredondarParaDuasCasasDecimais(Calculos.CalcularAcrescimo(servico.ValorOriginal, ValorPercentual));

            // The list reference itself is unchanged, so the notification is raised by hand for
            // bindings to refresh the repriced rows.
            RaisePropertyChanged(() => ServicosContrato);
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

        public Lista<ServicosContratoViewModel> ServicosContrato
        {
            get { return GetProperty(() => ServicosContrato); }
            set { SetProperty(() => ServicosContrato, value); }
        }

        private ServicosContratoViewModel ObterServicosViewModel(ServicoContratoDto servico)
        {
            return new ServicosContratoViewModel(servico, RemoverServico);
        }

        private void RemoverServico(object servicoViewModel)
        {
            ServicosContrato.Remover(servicoViewModel as ServicosContratoViewModel);
        }

        public override void ProjectedAsViewModel()
        {
            DataInicial = Dto.DataInicial;
            // Proposes an end date one year after the current one while the start date is copied
            // unchanged.
            DataFinal = Dto.DataFinal.AddYears(1);
            ValorPercentual = ValorPercentual;

            // A fresh list is built on each projection. Each row gets RemoverServico as its remove
            // callback, so removed rows are left out of what AtualizarDto writes.
            ServicosContrato = new Lista<ServicosContratoViewModel>();
            ServicosContrato.Adicionar(Dto.Servicos.Select(ObterServicosViewModel));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Edits go into this view model's Dto before the base update runs on the dto passed
            // in.
            Dto.DataInicial = DataInicial;
            Dto.DataFinal = DataFinal;
            Dto.Servicos = ServicosContrato.Itens.Select(x => x.ServicoContrato);

            base.AtualizarDto(ref dto);
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            // The form is created on this view model's Dto, so its tabs edit the same contract.
            return new RenovarContratoFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }
}
