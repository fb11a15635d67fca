/*
 * Adds a revenue nature combo box and a retention type list to the not-taxed view model. Both
 * start with the entries passed in already selected. Dto takes the base dto, which carries only
 * the CST, and adds the current selections, so changes made after construction are included.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class CSTPISCOFINSNaoTributadoComNaturezaReceitaViewModel : CSTPISCOFINSNaoTributadoViewModel
    {
        public CSTPISCOFINSNaoTributadoComNaturezaReceitaViewModel(CSTPISCOFINSDto cstPisCofinsDto, NaturezaReceitaDto naturezaReceitaDto, TipoRetencaoPisCofins tipoRetencaoPisCofins)
            : base(cstPisCofinsDto)
        {
            NaturezasReceita = new NaturezaReceitaComboBoxViewModel(cstPisCofinsDto.NaturezasReceita, naturezaReceitaDto);
            TiposRetencaoPisCofins = new Lista<KeyValuePair<string, TipoRetencaoPisCofins>>();
            TiposRetencaoPisCofins.Adicionar(HelperEnum.ObterParDeValores<TipoRetencaoPisCofins>());
            // Posicionar selects the list entry whose enum value equals the given retention type;
            // Dto later reads that selection back through ItemSelecionado.
            TiposRetencaoPisCofins.Posicionar(a => a.Value.Equals(tipoRetencaoPisCofins));
        }

        public NaturezaReceitaComboBoxViewModel NaturezasReceita { get; set; }
        public Lista<KeyValuePair<string, TipoRetencaoPisCofins>> TiposRetencaoPisCofins { get; set; }

        /// <summary>
        /// base.Dto must run first, because it creates the object that the two selections are
        /// written into.
        /// </summary>
        public override PISCOFINSDto Dto()
        {
            var dto = base.Dto();
            dto.NaturezaReceita = NaturezasReceita.ItemSelecionado;
            dto.TipoRetencaoPisCofins = TiposRetencaoPisCofins.ItemSelecionado.Value;
            return dto;
        }

        /// <summary>
        /// Disposes the combo it created before letting the base class release its own resources.
        /// </summary>
        public override void Dispose()
        {
            NaturezasReceita.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Always valid: both inputs are selections from prebuilt lists, and there is no free-typed
        /// value to check.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }
    }
}
