/*
 * Builds the screen model for the entry PIS/COFINS relations, where each relation is a
 * RelacaoPisCofinsEntradaDto entry wrapped in a RelacaoPisCofinsViewModel. ProjectedAsViewModel
 * wraps the loaded entries, tops them up with a fixed set of default pairs of CodigoEntrada and
 * CodigoNotaFiscal, projects each one and exposes the result sorted. AtualizarDto goes the other
 * way and writes the current entries back into a RelacaoPisCofinsEntradaDto. ProjectedAsViewModel
 * must run before AtualizarDto, because AtualizarDto reads the RelacoesPisCofins property that
 * ProjectedAsViewModel fills. The list and form titles and the form factory let a host screen show
 * it.
 */
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.RelacoesPisCofinsEntrada.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.RelacoesPisCofinsEntrada.ViewModels
{
    public class RelacaoPisCofinsEntradaViewModel : ViewModelDtoBase<RelacaoPisCofinsEntradaDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Parameterless constructor that leaves Dto to the base class.
        /// </summary>
        public RelacaoPisCofinsEntradaViewModel()
        {

        }

        /// <summary>
        /// Wraps an existing DTO, which ProjectedAsViewModel reads later.
        /// </summary>
        public RelacaoPisCofinsEntradaViewModel(RelacaoPisCofinsEntradaDto dto)
            : base(dto)
        {

        }

        /// <summary>
        /// Holds the sorted relations after ProjectedAsViewModel has run, and is read back by
        /// AtualizarDto.
        /// </summary>
        public IEnumerable<RelacaoPisCofinsViewModel> RelacoesPisCofins
        {
            get { return GetProperty(() => RelacoesPisCofins); }
            set { SetProperty(() => RelacoesPisCofins, value); }
        }

        /// <summary>
        /// Builds the relation list in a fixed order: first the loaded entries, then the defaults,
        /// then the projection and the sort. Defaults only fill gaps, so a value that is already
        /// loaded is never overwritten.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Local working list, filled completely before it is assigned to the property.
            var relacoesPisCofins = new List<RelacaoPisCofinsViewModel>();

            // Loaded entries go in before the defaults, so when both have the same CodigoEntrada
            // the loaded one wins.
            if (Dto.RelacoesPisCofins.Any())
            {
                relacoesPisCofins.AddRange(Dto.RelacoesPisCofins.Select(x => new RelacaoPisCofinsViewModel(x)));
            }

            // inclusão padrão
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 1, CodigoNotaFiscal = 50 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 1, CodigoNotaFiscal = 50 }), relacoesPisCofins);
            // Each default is added only if its CodigoEntrada is not in the list yet. For example,
            // a loaded entry with CodigoEntrada 5 and CodigoNotaFiscal 70 stays, and the default
            // pair 5 and 75 is dropped.
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 2, CodigoNotaFiscal = 50 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 3, CodigoNotaFiscal = 50 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 4, CodigoNotaFiscal = 51 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 5, CodigoNotaFiscal = 75 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 6, CodigoNotaFiscal = 73 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 7, CodigoNotaFiscal = 71 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 8, CodigoNotaFiscal = 74 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 9, CodigoNotaFiscal = 72 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 49, CodigoNotaFiscal = 98 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 99, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 50, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 51, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 52, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 53, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 54, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 55, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 56, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 60, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 61, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 62, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 63, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 64, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 65, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 66, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 67, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 70, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 71, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 72, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 73, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 74, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 75, CodigoNotaFiscal = 99 }), relacoesPisCofins);
            AdicionarRelacaoPisCofinsCasoNaoExista(new RelacaoPisCofinsViewModel(new RelacaoPisCofinsDto() { CodigoEntrada = 98, CodigoNotaFiscal = 99 }), relacoesPisCofins);

            // Projection runs once the list is complete, so the loaded entries and the added
            // defaults are projected in the same way.
            relacoesPisCofins.ForEach(x => x.ProjectedAsViewModel());

            // Sorts by the integer that ToInt yields from ApenasNumeros of CodigoDescricaoEntrada.
            // OrderBy is deferred, so the property holds a query over the list, and the sort runs
            // again on each enumeration. OrderBy is stable, so entries with equal keys keep the
            // order in which they were added.
            RelacoesPisCofins = relacoesPisCofins.OrderBy(x => x.CodigoDescricaoEntrada.ApenasNumeros().ToInt());
        }

        /// <summary>
        /// Adds the candidate unless the list already has an entry with an equal Dto.CodigoEntrada.
        /// Only the code is compared, so an existing entry with the same code and a different
        /// CodigoNotaFiscal still blocks the candidate.
        /// </summary>
        private void AdicionarRelacaoPisCofinsCasoNaoExista(RelacaoPisCofinsViewModel relacaoPisCofinsViewModel, List<RelacaoPisCofinsViewModel> relacoesPisCofins)
        {
            if (relacoesPisCofins.Exists(x => x.Dto.CodigoEntrada.Equals(relacaoPisCofinsViewModel.Dto.CodigoEntrada)))
            {
                return;
            }

            relacoesPisCofins.Add(relacaoPisCofinsViewModel);
        }

        /// <summary>
        /// Writes the current relations back into the DTO that is passed in, then hands on to the
        /// base class for the rest of the update.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoAtual = dto as RelacaoPisCofinsEntradaDto;
            // Passing a DTO of any other type leaves it unchanged, and the base update is not
            // called either.
            if (dtoAtual == null)
            {
                return;
            }

            // Replaces the DTO's list with one DTO per relation, built by ObterDto in the sorted
            // order. This means the added defaults are written back as well.
            dtoAtual.RelacoesPisCofins = RelacoesPisCofins.Select(x => x.ObterDto()).ToListEmptyWhenNull();

            base.AtualizarDto(ref dtoAtual);
        }

        /// <summary>
        /// The form is created from the Dto this model currently holds.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new RelacaoPisCofinsEntradaFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Listagem de relação de CST PIS/COFINS de entrada através do XML";
        }

        public string ToTituloFicha()
        {
            return "Relação de CST PIS/COFINS de entrada através do XML";
        }
    }
}
