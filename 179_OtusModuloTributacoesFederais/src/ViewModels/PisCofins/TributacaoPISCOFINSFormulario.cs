/*
 * Assembles the PIS/COFINS form from five tabs: the main tab over the whole DTO, then PIS entry,
 * PIS exit, COFINS entry and COFINS exit. Each of these four editors is built on the matching
 * sub-DTO of the same parent, and writes back into that parent's field when it is updated.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class TributacaoPISCOFINSFormulario : FormularioEntity<TributacaoPisCofinsDto>
    {
        public TributacaoPISCOFINSFormulario(TributacaoPisCofinsDto dto)
            :base(dto)
        {
            AdicionarProjetarAbas(new TributacaoPISCOFINSAbaViewModel(new TributacaoPISCOFINSViewModel(Dto)),
                new PISEntradaAbaViewModel(new PISEntradaViewModel(Dto.PISEntrada)),
                new PISSaidaAbaViewModel(new PISSaidaViewModel(Dto.PISSaida)),
                new COFINSEntradaAbaViewModel(new COFINSEntradaViewModel(Dto.COFINSEntrada)),
                new COFINSSaidaAbaViewModel(new COFINSSaidaViewModel(Dto.COFINSSaida)));
        }
    }
}
