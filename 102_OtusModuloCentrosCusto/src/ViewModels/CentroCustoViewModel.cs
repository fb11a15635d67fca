/*
 * Editable view model for a single cost center. ProjectedAsViewModel copies DTO fields into
 * bindable properties and AtualizarDto writes them back, so the two must change together when a
 * field is added. It also supplies the list and form titles and builds the form for its DTO. A
 * small bindable type carries the Principal flag used when writing the parent code.
 */
using System.ComponentModel.DataAnnotations;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.CentrosCusto.ViewModels
{
    public class CentroCustoViewModel : ViewModelAtivoBase<CentroCustoDto>, IViewModelPrincipal
    {
        /// <summary>
        /// The validation attribute rejects a null or empty description with the given message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string CodigoUnico
        {
            get { return GetProperty(() => CodigoUnico); }
            set { SetProperty(() => CodigoUnico, value); }
        }

        public string CodigoUnicoAntecessor
        {
            get { return GetProperty(() => CodigoUnicoAntecessor); }
            set { SetProperty(() => CodigoUnicoAntecessor, value); }
        }

        public CentroCustoPrincipal CentroCustoPrincipal
        {
            get { return GetProperty(() => CentroCustoPrincipal); }
            set { SetProperty(() => CentroCustoPrincipal, value); }
        }

        public bool AlertarNaoPermitidoParcelaManual
        {
            get { return GetProperty(() => AlertarNaoPermitidoParcelaManual); }
            set { SetProperty(() => AlertarNaoPermitidoParcelaManual, value); }
        }

        public string CodigoContabil
        {
            get { return GetProperty(() => CodigoContabil); }
            set { SetProperty(() => CodigoContabil, value); }
        }

        public CentroCustoViewModel()
        {
        }

        public CentroCustoViewModel(CentroCustoDto dto)
            : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            CodigoUnico = Dto.CodigoUnico;
            CodigoUnicoAntecessor = Dto.CodigoUnicoAntecessor;

            // Only a DTO with a null or empty CodigoUnico gets a CentroCustoPrincipal object;
            // otherwise it stays as it was, and when it is null AtualizarDto leaves the parent
            // code on the DTO untouched.
            if (string.IsNullOrEmpty(Dto.CodigoUnico))
            {
                CentroCustoPrincipal = new CentroCustoPrincipal();
            }

            AlertarNaoPermitidoParcelaManual = Dto.AlertarNaoPermitidoParcelaManual;

            CodigoContabil = Dto.CodigoContabil;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any argument that is not a CentroCustoDto casts to null, and the method returns
            // without writing anything or calling the base.
            var d = dto as CentroCustoDto;

            if (d == null)
                return;

            d.Ativo = Ativo;
            d.Descricao = Descricao;
            d.CodigoUnico = CodigoUnico;

            // Example: with the flag object present and Principal true, the parent code is written
            // as empty; with Principal false, the bound CodigoUnicoAntecessor is copied.
            if (CentroCustoPrincipal != null)
                d.CodigoUnicoAntecessor = CentroCustoPrincipal.Principal == true ? string.Empty : CodigoUnicoAntecessor;

            d.AlertarNaoPermitidoParcelaManual = AlertarNaoPermitidoParcelaManual;

            d.CodigoContabil = CodigoContabil;

            // The base update runs after these assignments, on the same DTO instance.
            base.AtualizarDto(ref d);
        }

        public string ToTituloLista()
        {
            return "Centro de custos";
        }
        public IFormulario CriarFormulario()
        {
            return new CentroCustoFormulario(Dto);
        }
        public string ToTituloFicha()
        {
            return "Centro de custo";
        }
    }

    /// <summary>
    /// Bindable holder for the Principal flag, created in ProjectedAsViewModel only for DTOs
    /// without a unique code.
    /// </summary>
    public class CentroCustoPrincipal : BindableBase
    {
        public bool Principal
        {
            get { return GetProperty(() => Principal); }
            set { SetProperty(() => Principal, value); }
        }
    }
}
