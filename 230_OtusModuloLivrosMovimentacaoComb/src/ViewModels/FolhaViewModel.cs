/*
 * Adapts one FolhaDto for display and editing. ProjectedAsViewModel copies the DTO's scalar fields
 * into bindable properties and wraps its tanks and nozzles in child view models. AtualizarDto
 * copies the fields back and rebuilds the DTO's collections from the children's DTOs. The class
 * also supplies list and form titles and builds the form object.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class FolhaViewModel : ViewModelDtoBase<FolhaDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public FolhaViewModel() { }

        public FolhaViewModel(FolhaDto dto) : base(dto) { }

        #region Overrides of ViewModelDtoBase<FolhaDto>

        public override void ProjectedAsViewModel()
        {
            Data = Dto.Data;
            Numero = Dto.Numero;
            Observacao = Dto.Observacao;
            ValorAcumuladoSaidaMes = Dto.ValorAcumuladoSaidaMes;

            // New lists are made on each projection, so projecting again replaces the children
            // rather than appending to them. Tanks and nozzles are shown ordered by Numero, and
            // both Dto collections must be non-null.
            Tanques = new Lista<TanqueLmcViewModel>();
            Bicos = new Lista<BicoLmcViewModel>();

            Tanques.Adicionar(Dto.Tanques.OrderBy(a => a.Numero).Select(x => new TanqueLmcViewModel(x)));
            Bicos.Adicionar(Dto.Bicos.OrderBy(a => a.Numero).Select(x => new BicoLmcViewModel(x)));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other DTO type is ignored and left untouched.
            if (dto as FolhaDto == null) return;

            var dt = dto as FolhaDto;
            dt.Data = Data;
            dt.Numero = Numero;
            dt.ValorAcumuladoSaidaMes = ValorAcumuladoSaidaMes;
            dt.Observacao = Observacao;

            // BicoLmcViewModel writes edits straight into its DTO, so taking the DTOs carries
            // those edits. Select is deferred, so these enumerables follow the lists' contents at
            // the time they are read.
            dt.Tanques = Tanques.Itens.Select(a => a.TanqueLmcDto);
            dt.Bicos = Bicos.Itens.Select(a => a.BicoLmcDto);

            base.AtualizarDto(ref dt);
        }

        #endregion

        #region Implementation of IViewModelTitulo

        public string ToTituloLista() { return "Livro movimentação de combustível"; }

        #endregion

        #region Implementation of IViewModelPrincipal

        /// <summary>
        /// Builds the form on the current Dto, not on the values held in this view model.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new LivroMovimentacaoCombustivelFormulario(Dto);
        }

        #endregion

        #region Implementation of IViewModelTitulo

        public string ToTituloFicha() { return "Folha de LMC"; }

        #endregion

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value); }
        }

        public int Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public decimal ValorAcumuladoSaidaMes
        {
            get { return GetProperty(() => ValorAcumuladoSaidaMes); }
            set { SetProperty(() => ValorAcumuladoSaidaMes, value); }
        }

        public Lista<TanqueLmcViewModel> Tanques { get; set; }

        public Lista<BicoLmcViewModel> Bicos { get; set; }
    }
}
