/*
 * Untaxed PIS/COFINS child view model that adds a selectable NaturezasReceita list. On write-back
 * it stores the list's selected entry in the record and then lets the untaxed base write its own
 * fields. Totalizar is empty.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSNaoTributadoNaturezaReceitaViewModel : NaoTributadoViewModel, IPISCOFINSViewModel
    {
        public PISCOFINSNaoTributadoNaturezaReceitaViewModel(TributacaoBaseDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Not filled by this class. AtualizarDto reads its ItemSelecionado, so the list must be
        /// assigned before write-back.
        /// </summary>
        public Lista<NaturezaReceitaDto> NaturezasReceita
        {
            get { return GetProperty(() => NaturezasReceita); }
            set { SetProperty(() => NaturezasReceita, value); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A target that is not a PISCOFINSDto is ignored and left unchanged.
            var pisCofins = dto as PISCOFINSDto;
            if (HelperObject.IsNull(pisCofins))
                return;

            pisCofins.NaturezaReceita = NaturezasReceita.ItemSelecionado;
            base.AtualizarDto(ref pisCofins);
        }

        /// <summary>
        /// Empty, so totaling leaves the record unchanged.
        /// </summary>
        public void Totalizar(TributacaoBaseDto tributacao)
        {
        }
    }
}
