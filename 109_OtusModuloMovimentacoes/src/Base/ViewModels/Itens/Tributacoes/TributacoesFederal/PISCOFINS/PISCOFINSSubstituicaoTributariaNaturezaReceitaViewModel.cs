/*
 * Substitution-style PIS/COFINS child view model that also carries a NaturezasReceita list. On
 * write-back it stores the selected entry in the record before the percentage base writes its
 * fields.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSSubstituicaoTributariaNaturezaReceitaViewModel : PISCOFINSSubstituicaoTributariaViewModel
    {
        public PISCOFINSSubstituicaoTributariaNaturezaReceitaViewModel(TributacaoBaseDto dto) : 
            base(dto)
        {
        }

        /// <summary>
        /// Not filled by this class. AtualizarDto reads its ItemSelecionado, so the list must be
        /// set before write-back.
        /// </summary>
        public Lista<NaturezaReceitaDto> NaturezasReceita
        {
            get { return GetProperty(() => NaturezasReceita); }
            set { SetProperty(() => NaturezasReceita, value); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pisCofins = dto as PISCOFINSDto;
            if (HelperObject.IsNull(pisCofins))
                return;

            // A target that is not a PISCOFINSDto returns early, leaving NaturezaReceita unset.
            pisCofins.NaturezaReceita = NaturezasReceita.ItemSelecionado;
            base.AtualizarDto(ref pisCofins);
        }
    }
}
