/*
 * Null-object PISCOFINSDto: every read ignores stored values and returns zero amounts, empty text,
 * fresh null CST and NaturezaReceita objects, fixed flags and NaoRetido.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS
{
    public class PISCOFINSDtoNull : PISCOFINSDto
    {
        /// <summary>
        /// PercentualBaseCalculo, Percentual, ValorUnidade, Valor and ValorBaseCalculo are
        /// inherited from TributacaoBaseDto, and all of them read as decimal.Zero here.
        /// </summary>
        public override decimal PercentualBaseCalculo => decimal.Zero;

        public override decimal Percentual => decimal.Zero;

        public override string ObservacaoInteresseFisco => string.Empty;

        public override decimal ValorUnidade => decimal.Zero;

        public override decimal Valor => decimal.Zero;

        public override decimal ValorBaseCalculo => decimal.Zero;

        public override CSTPISCOFINSDto CstPISCOFINS => new CSTPISCOFINSDtoNull();

        public override NaturezaReceitaDto NaturezaReceita => new NaturezaReceitaDtoNull();

        /// <summary>
        /// Matches the PISCOFINSDto default, so a null entry and a newly created one agree on this
        /// flag.
        /// </summary>
        public override bool AbaterValorPisCofinsDoTotalLiquido => true;

        public override bool AbaterIcmsBaseCalculoPisCofins => false;

        public override bool AbaterFreteBaseCalculoPisCofins => false;

        public override TipoRetencaoPisCofins TipoRetencaoPisCofins => TipoRetencaoPisCofins.NaoRetido;
    }
}
