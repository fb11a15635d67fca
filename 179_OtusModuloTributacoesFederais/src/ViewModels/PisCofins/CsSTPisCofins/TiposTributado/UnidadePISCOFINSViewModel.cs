/*
 * Edits a per-unit PIS/COFINS value, with one deduction flag and a retention type chosen from a
 * list of every TipoRetencaoPisCofins value. A validation attribute rejects a zero or negative
 * unit value. Dto copies these into a new PISCOFINSDto. Unlike the percentage editor, it has no
 * base, rate, ICMS or freight fields.
 */
using System;
using System.Collections.Generic;
using Otus.Infraestrutura.Models.DadosSistema;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins.TiposTributado
{
    public class UnidadePISCOFINSViewModel : ViewModelValidationBase, ITributadoPISCOFINS
    {
        public UnidadePISCOFINSViewModel(decimal valorUnidade, bool abaterValorPisCofinsDoTotalLiquido, bool isSaida, TipoRetencaoPisCofins tipoRetencaoPisCofins)
        {            
            ValorUnidade = valorUnidade;
            AbaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            // Same rule as the percentage editor: the option is shown only for an output CST with
            // TransmitirNotaFiscalServico enabled.
            MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido = isSaida && ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor;
            TiposRetencaoPisCofins = new Lista<KeyValuePair<string, TipoRetencaoPisCofins>>();
            TiposRetencaoPisCofins.Adicionar(HelperEnum.ObterParDeValores<TipoRetencaoPisCofins>());
            // Positions the list on the pair whose value equals the retention type received, so
            // the editor opens with that retention type already chosen.
            TiposRetencaoPisCofins.Posicionar(a => a.Value.Equals(tipoRetencaoPisCofins));
        }

        /// <summary>
        /// A unit value of 0 is rejected like a negative one and shows up as a pendency.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Valor da Unidade' deve ser maior que zero.")]
        public decimal ValorUnidade
        {
            get { return GetProperty(() => ValorUnidade); }
            set { SetProperty(() => ValorUnidade, value); }
        }

        public bool AbaterValorPisCofinsDoTotalLiquido
        {
            get { return GetProperty(() => AbaterValorPisCofinsDoTotalLiquido); }
            set { SetProperty(() => AbaterValorPisCofinsDoTotalLiquido, value); }
        }

        public bool MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido
        {
            get { return GetProperty(() => MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido); }
            set { SetProperty(() => MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido, value); }
        }

        public Lista<KeyValuePair<string, TipoRetencaoPisCofins>> TiposRetencaoPisCofins { get; set; }

        /// <summary>
        /// Only the unit value, the deduction flag and the selected retention value are set on the
        /// new DTO. Its percentage and base fields are not assigned here.
        /// </summary>
        public PISCOFINSDto Dto()
        {
            return new PISCOFINSDto
            {
                ValorUnidade = ValorUnidade,
                AbaterValorPisCofinsDoTotalLiquido = AbaterValorPisCofinsDoTotalLiquido,
                TipoRetencaoPisCofins = TiposRetencaoPisCofins.ItemSelecionado.Value
            };
        }
    }
}
