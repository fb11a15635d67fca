/*
 * Holds the PIS/COFINS tax-situation code chosen for an item, along with a child calculation view
 * model built by CSTPISCOFINSFactory for that code. Setting Cst saves the current child into a
 * working record, stamps the new code on it and rebuilds the child from it. ProjectedAsViewModel
 * fills that working record and must run before any code change. AtualizarDto writes the code, the
 * child's values and four settings back into a target PIS/COFINS record.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public abstract class CSTPISCOFINSViewModel : ViewModelDtoBase<PISCOFINSDto> 
    {
        /// <summary>
        /// Working record shared by projection and code changes, so values from the outgoing child
        /// carry into the next one.
        /// </summary>
        private PISCOFINSDto _dto;
        public abstract string CstListaView { get; }

        protected CSTPISCOFINSViewModel(PISCOFINSDto dto): 
            base(dto)
        {
        }

        public ISelecaoCommandParameter CstCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CSTPISCOFINSDto>(CstListaView, cst => Cst = cst, true);
            }
        }

        public CSTPISCOFINSDto Cst
        {
            get { return GetProperty(() => Cst); }
            set { SetProperty(() => Cst, value, OnAlterouCst); }
        }

        private void OnAlterouCst()
        {
            // Saves the old child's values before it is replaced. On the first change there is no
            // child, so the save is skipped.
            ViewModel?.AtualizarDto(ref _dto);
            _dto.CstPISCOFINS = Cst;
            ViewModel = FluentFactory<CSTPISCOFINSFactory>.Init()
                .Criar(_dto);
            ViewModel.ProjectedAsViewModel();
        }

        public IPISCOFINSViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pisCofins = dto as PISCOFINSDto;
            if (HelperObject.IsNull(pisCofins))
                return;

            pisCofins.CstPISCOFINS = Cst;
            // The child writes before the four settings below, so those settings overwrite
            // anything the child set for them.
            ViewModel.AtualizarDto(ref pisCofins);
            // These four values come from the record this view model was built with, so they pass
            // through unchanged.
            pisCofins.AbaterIcmsBaseCalculoPisCofins = Dto.AbaterIcmsBaseCalculoPisCofins;
            pisCofins.AbaterValorPisCofinsDoTotalLiquido = Dto.AbaterValorPisCofinsDoTotalLiquido;
            pisCofins.AbaterFreteBaseCalculoPisCofins = Dto.AbaterFreteBaseCalculoPisCofins;
            pisCofins.TipoRetencaoPisCofins = Dto.TipoRetencaoPisCofins;
            base.AtualizarDto(ref pisCofins);
        }

        public override void ProjectedAsViewModel()
        {
            // Must precede the Cst assignment, because setting Cst runs OnAlterouCst, which writes
            // into _dto.
            _dto = Dto;
            Cst = Dto.CstPISCOFINS;
        }
    }
}
