/*
 * Editable view model for the Outras CST. It holds a base, a percentual, three abater flags and a
 * retention type list. The values are seeded from the constructor and stored through the inherited
 * GetProperty/SetProperty pair. Dto copies the current values into a PISCOFINSDto. The base and
 * percentual carry attributes that reject negative values.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class CSTPISCOFINSOutrasViewModel : CSTPISCOFINSViewModel
    {
        /// <summary>
        /// The retention list is built and positioned in the constructor, so TiposRetencaoPisCofins
        /// is ready before Dto reads its selection.
        /// </summary>
        public CSTPISCOFINSOutrasViewModel(CSTPISCOFINSDto cstPisCofinsDto, decimal baseCalculo, decimal percentual, bool abaterValorPisCofinsDoTotalLiquido, 
                                     bool abaterIcmsBaseCalculoPisCofins, bool abaterFreteBaseCalculoPisCofins, TipoRetencaoPisCofins tipoRetencaoPisCofins)
            : base(cstPisCofinsDto)
        {
            BaseCalculo = baseCalculo;
            Percentual = percentual;
            AbaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
            // Lists every TipoRetencaoPisCofins value as a pair from HelperEnum, then selects the
            // one equal to the tipoRetencaoPisCofins argument.
            TiposRetencaoPisCofins = new Lista<KeyValuePair<string, TipoRetencaoPisCofins>>();
            TiposRetencaoPisCofins.Adicionar(HelperEnum.ObterParDeValores<TipoRetencaoPisCofins>());
            TiposRetencaoPisCofins.Posicionar(a => a.Value.Equals(tipoRetencaoPisCofins));
        }

        /// <summary>
        /// Zero passes this rule and only values below zero carry the message. For example, -1
        /// fails while 0 and 100 pass.
        /// </summary>
        [NaoPermitirValorMenorZero(ErrorMessage = "A 'Base de Cálculo' deve ser maior ou igual a zero.")]
        public decimal BaseCalculo
        {
            // Each property is keyed by its own expression, so the getter and setter must name the
            // same property to reach the same stored value.
            get { return GetProperty(() => BaseCalculo); }
            set { SetProperty(() => BaseCalculo, value); }
        }

        /// <summary>
        /// Same lower bound as the base: 0 passes and -0.01 fails.
        /// </summary>
        [NaoPermitirValorMenorZero(ErrorMessage = "O 'Percentual' deve ser maior ou igual a zero.")]
        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        /// <summary>
        /// These three flags are copied straight into the dto fields of the same names.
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
        /// Builds a new dto on each call from the current property values. BaseCalculo is written
        /// to PercentualBaseCalculo, not to a field named BaseCalculo. For example, BaseCalculo 100
        /// and Percentual 1.65 give PercentualBaseCalculo 100 and Percentual 1.65.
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
