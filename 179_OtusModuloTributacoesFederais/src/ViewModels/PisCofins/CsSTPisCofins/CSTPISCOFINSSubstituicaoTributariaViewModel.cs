/*
 * Editable view model for substitution CSTs. It holds a base, a percentual, three abater flags and
 * a retention type list. Values are seeded from the constructor and stored through the inherited
 * GetProperty/SetProperty pair. Dto copies the current values into a PISCOFINSDto. The natureza
 * variant extends this class and reuses its Dto.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class CSTPISCOFINSSubstituicaoTributariaViewModel : CSTPISCOFINSViewModel
    {
        /// <summary>
        /// The factory passes its substitution base and percentual as baseCalculo and percentual.
        /// Whatever is passed becomes the starting value of the editable properties.
        /// </summary>
        public CSTPISCOFINSSubstituicaoTributariaViewModel(CSTPISCOFINSDto cstPisCofinsDto, decimal baseCalculo, decimal percentual, 
                                                           bool abaterValorPisCofinsDoTotalLiquido, bool abaterIcmsBaseCalculoPisCofins, bool abaterFreteBaseCalculoPisCofins, 
                                                           TipoRetencaoPisCofins tipoRetencaoPisCofins)
            : base(cstPisCofinsDto)
        {
            BaseCalculo = baseCalculo;
            Percentual = percentual;
            AbaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
            // Lists every TipoRetencaoPisCofins value as a pair, then selects the entry equal to
            // the given type, so Dto always reads the current selection.
            TiposRetencaoPisCofins = new Lista<KeyValuePair<string, TipoRetencaoPisCofins>>();
            TiposRetencaoPisCofins.Adicionar(HelperEnum.ObterParDeValores<TipoRetencaoPisCofins>());
            TiposRetencaoPisCofins.Posicionar(a => a.Value.Equals(tipoRetencaoPisCofins));
        }

        /// <summary>
        /// Unlike the Outras model, BaseCalculo and Percentual here carry no non-negative
        /// attribute, so no lower bound is declared on either.
        /// </summary>
        public decimal BaseCalculo 
        {
            get { return GetProperty(() => BaseCalculo); }
            set { SetProperty(() => BaseCalculo, value); }
        }

        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        /// <summary>
        /// These three flags are copied unchanged into the dto fields of the same names.
        /// </summary>
        public bool AbaterValorPisCofinsDoTotalLiquido
        {
            get { return GetProperty(() => AbaterValorPisCofinsDoTotalLiquido); }
            set { SetProperty(() => AbaterValorPisCofinsDoTotalLiquido, value); }
        }

        public bool AbaterIcmsBaseCalculoPisCofins
        {
            get { return GetProperty(() => AbaterIcmsBaseCalculoPisCofins); }
            set { SetProperty(() => AbaterIcmsBaseCalculoPisCofins, value); }
        }

        public bool AbaterFreteBaseCalculoPisCofins
        {
            get { return GetProperty(() => AbaterFreteBaseCalculoPisCofins); }
            set { SetProperty(() => AbaterFreteBaseCalculoPisCofins, value); }
        }

        public Lista<KeyValuePair<string, TipoRetencaoPisCofins>> TiposRetencaoPisCofins { get; set; }

        /// <summary>
        /// BaseCalculo is written to PercentualBaseCalculo. For example, BaseCalculo 100 and
        /// Percentual 1.65 give PercentualBaseCalculo 100 and Percentual 1.65. The natureza
        /// subclass calls this first and then adds NaturezaReceita.
        /// </summary>
        public override PISCOFINSDto Dto()
        {
            return new PISCOFINSDto
                       {
                           CstPISCOFINS = ObterDto(),
                           Percentual = Percentual,
                           PercentualBaseCalculo = BaseCalculo,
                           AbaterValorPisCofinsDoTotalLiquido = AbaterValorPisCofinsDoTotalLiquido,
                           AbaterIcmsBaseCalculoPisCofins = AbaterIcmsBaseCalculoPisCofins,
                           AbaterFreteBaseCalculoPisCofins = AbaterFreteBaseCalculoPisCofins,
                           TipoRetencaoPisCofins = TiposRetencaoPisCofins.ItemSelecionado.Value
                       };
        }
    }
}
