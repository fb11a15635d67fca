/*
 * Extends the substitution view model with a revenue nature combo box. All amounts, flags and the
 * retention list come from the base. Dto adds the combo's current selection to the base dto, and
 * Dispose releases the combo before the base.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class CSTPISCOFINSSubstituicaoTributariaComNaturezaReceitaViewModel : CSTPISCOFINSSubstituicaoTributariaViewModel
    {
        /// <summary>
        /// Although named baseCalculo and percentual, the factory fills these with its substitution
        /// base and percentual; they go to the base unchanged.
        /// </summary>
        public CSTPISCOFINSSubstituicaoTributariaComNaturezaReceitaViewModel(CSTPISCOFINSDto cstPisCofinsDto, decimal baseCalculo, decimal percentual, NaturezaReceitaDto naturezaReceitaDto, bool abaterValorPisCofinsDoTotalLiquido, 
                                                                       bool abaterIcmsBaseCalculoPisCofins, bool abaterFreteBaseCalculoPisCofins, TipoRetencaoPisCofins tipoRetencaoPisCofins)
            : base(cstPisCofinsDto, baseCalculo, percentual, abaterValorPisCofinsDoTotalLiquido, abaterIcmsBaseCalculoPisCofins, abaterFreteBaseCalculoPisCofins, tipoRetencaoPisCofins)
        {
            NaturezasReceita = new NaturezaReceitaComboBoxViewModel(cstPisCofinsDto.NaturezasReceita, naturezaReceitaDto);
        }

        public NaturezaReceitaComboBoxViewModel NaturezasReceita { get; set; }

        /// <summary>
        /// base.Dto must run first, because it creates the dto and fills every field except
        /// NaturezaReceita.
        /// </summary>
        public override PISCOFINSDto Dto()
        {
            var dto = base.Dto();
            dto.NaturezaReceita = NaturezasReceita.ItemSelecionado;
            return dto;
        }

        /// <summary>
        /// The combo is created here, so this class disposes it before calling base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            NaturezasReceita.Dispose();
            base.Dispose();
        }
    }
}
