/*
 * Minimal view model for a CST with no tax amounts. Its dto carries only the CST from ObterDto,
 * and Valido is always true. Criar returns it when no other flag matches, and the natureza variant
 * builds on it.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class CSTPISCOFINSNaoTributadoViewModel : CSTPISCOFINSViewModel
    {
        public CSTPISCOFINSNaoTributadoViewModel(CSTPISCOFINSDto cstPisCofinsDto) : base(cstPisCofinsDto)
        {
        }

        public override PISCOFINSDto Dto()
        {
            return new PISCOFINSDto
                       {
                           CstPISCOFINS = ObterDto()
                       };
        }

        public override bool Valido
        {
            get { return true; }
        }
    }
}
