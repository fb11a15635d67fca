/*
 * Lets the user build the PercursoDto list of a ManifestoEletronicoDocumentoFiscalDto, where each
 * entry takes the UF currently selected in a list of all UFs sorted by name. ProjectedAsViewModel
 * has to run first. It creates both lists, copies the DTO's entries in and subscribes to the
 * list's change event, which keeps TemItens up to date. AtualizarDto writes a copy of the entries
 * back to the DTO, and Dispose removes the subscription and disposes both lists.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class PercursoViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        public PercursoViewModel(ManifestoEletronicoDocumentoFiscalDto dto)
            : base(dto)
        {
            // Adding is enabled only while a UF is selected, and removing only when the command
            // parameter is a PercursoDto.
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

        private bool PodeAdicionar()
        {
            return UFs.PossuiItemSelecionado;
        }

        private void Adicionar()
        {
            Percursos.Adicionar(new PercursoDto { Uf = UFs.ItemSelecionado });
        }

        private bool PodeRemover(object obj)
        {
            return HelperObject.IsNotNull(obj) && obj is PercursoDto;
        }

        private void Remover(object obj)
        {
            Percursos.Remover(obj as PercursoDto);
        }

        public Lista<UFDto> UFs { get; set; }

        public Lista<PercursoDto> Percursos { get; set; }

        public override void ProjectedAsViewModel()
        {
            UFs = CriarUFs();
            UFs.PosicionarNoPrimeiro();

            Percursos = new Lista<PercursoDto>();
            // The DTO's entries are added before the handler is attached, so TemItens is set from
            // the DTO at the end instead of through the event.
            Percursos.Adicionar(Dto.Percursos);
            Percursos.AlterouEvent += OnAlterouEvent;
            Percursos.PosicionarNoPrimeiro();
            TemItens = Dto.Percursos.Any();
        }

        public override void AtualizarDto<TDto>(ref TDto dto)
        {
            var manifestoEletronicoDocumentoFiscal = dto as ManifestoEletronicoDocumentoFiscalDto;
            // Building a new List copies the current entries, so later edits to Percursos do not
            // change the DTO's list. The dto must be a ManifestoEletronicoDocumentoFiscalDto,
            // because otherwise the cast yields null.
            manifestoEletronicoDocumentoFiscal.Percursos = new List<PercursoDto>(Percursos.Itens);
            base.AtualizarDto(ref manifestoEletronicoDocumentoFiscal);
        }

        private Lista<UFDto> CriarUFs()
        {
            var lista = new Lista<UFDto>();
            lista.Adicionar(UFValueObjectService.ObterDtos().OrderBy(x => x.Nome));
            return lista;
        }

        private void OnAlterouEvent(object sender, IEnumerable<PercursoDto> percursos)
        {
            // Runs on every change to Percursos and sets TemItens from the sequence the event
            // passes.
            TemItens = percursos.Any();
        }

        public bool TemItens
        {
            get { return GetProperty(() => TemItens); }
            set { SetProperty(() => TemItens, value); }
        }

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }

        public override void Dispose()
        {
            UFs.Dispose();
            Percursos.AlterouEvent -= OnAlterouEvent;
            Percursos.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// This view model has no rules of its own: it always reports itself valid and has no
        /// pendencies.
        /// </summary>
        public override bool Valido { get { return true; } }
        public override string[] Pendencies { get { return new string[] { }; } }
    }
}
