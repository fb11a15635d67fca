/*
 * Extends the start/end view model with the list of states (UFs) the route passes through.
 * ProjectedAsViewModel builds a UF list sorted by name and loads the route entries already stored
 * in the DTO's other-services data. It hooks AlterouEvent so TemItens follows the list, then calls
 * the base so the municipalities load too. The add command appends the selected UF when it is not
 * yet on the route. The remove command drops a given entry. AtualizarDto copies the route into the
 * DTO, and Dispose unhooks the event before disposing both lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
{
    public class PercursoOutrosServicosViewModel : InicioFimOutrosServicosViewModel
    {
        public PercursoOutrosServicosViewModel(ConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
            // The commands exist from construction, but UFs and Percursos are only assigned in
            // ProjectedAsViewModel. PodeAdicionar reads UFs without a null check, so it depends on
            // that projection having run.
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

        #region Propriedades

        public Lista<UFDto> UFs { get; set; }

        public Lista<PercursoDto> Percursos { get; set; }

        #endregion

        #region Métodos

        private bool PodeAdicionar()
        {
            // All four conditions must hold: a UF is selected, the route list exists, no entry has
            // the same Sigla, and the count passes the check. With 25 entries, Numero <= 25 is
            // still true, so one more can be added; at 26 it stops.
            return UFs.PossuiItemSelecionado
                   && HelperObject.IsNotNull(Percursos)
                   && !Percursos.Existe(x => x.Uf.Sigla == UFs.ItemSelecionado.Sigla)
                   && Percursos.Numero <= 25;
        }

        private void Adicionar()
        {
            // The new entry refers to the UFDto instance selected in UFs.
            Percursos.Adicionar(new PercursoDto
            {
                Uf = UFs.ItemSelecionado
            });
        }

        private bool PodeRemover(object obj)
        {
            // The view passes the clicked item as an object, so the type test is what allows
            // Remover to cast it.
            return HelperObject.IsNotNull(obj)
                   && obj is PercursoDto;
        }

        private void Remover(object obj)
        {
            Percursos.Remover(obj as PercursoDto);
        }

        #endregion

        #region 'Is' e 'Has'

        public override void ProjectedAsViewModel()
        {
            UFs = CriarUFs();
            UFs.PosicionarNoPrimeiro();

            Percursos = new Lista<PercursoDto>();
            // Entries are loaded before AlterouEvent is hooked, so TemItens is set from the DTO
            // explicitly below rather than by the event.
            Percursos.Adicionar(Dto.ConhecimentoTransporteEletronicoOutrosServicos.Percursos);
            Percursos.AlterouEvent += OnAlterouEvent;
            Percursos.PosicionarNoPrimeiro();

            TemItens = Dto.ConhecimentoTransporteEletronicoOutrosServicos.Percursos.Any();

            // The base runs last, after both lists exist.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var conhecimentoTransporteEletronicoDto = dto as ConhecimentoTransporteEletronicoDto;

            // A new List is created from the current items, so later changes to Percursos do not
            // change the DTO's list, though the PercursoDto objects themselves are shared. There
            // is no null check after the cast, so dto must be a
            // ConhecimentoTransporteEletronicoDto.
            conhecimentoTransporteEletronicoDto.ConhecimentoTransporteEletronicoOutrosServicos.Percursos =
                new List<PercursoDto>(Percursos.Itens);

            base.AtualizarDto(ref conhecimentoTransporteEletronicoDto);
        }

        private Lista<UFDto> CriarUFs()
        {
            var listaUfs = new Lista<UFDto>();
            var ufValueObjectService = UFValueObjectService.ObterDtos();
            listaUfs.Adicionar(ufValueObjectService.OrderBy(x => x.Nome));
            return listaUfs;
        }

        private void OnAlterouEvent(object sender, IEnumerable<PercursoDto> percursos)
        {
            // The event hands over the list's current items, and TemItens becomes true whenever at
            // least one is left.
            TemItens = percursos.Any();
        }

        #endregion

        #region Variáveis

        public bool TemItens
        {
            get { return GetProperty(() => TemItens); }
            set { SetProperty(() => TemItens, value); }
        }

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }

        #endregion

        #region Dispose

        public override void Dispose()
        {
            UFs.Dispose();
            // The handler is removed before the list is disposed, so the list holds no reference
            // back to this view model.
            Percursos.AlterouEvent -= OnAlterouEvent;
            Percursos.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
