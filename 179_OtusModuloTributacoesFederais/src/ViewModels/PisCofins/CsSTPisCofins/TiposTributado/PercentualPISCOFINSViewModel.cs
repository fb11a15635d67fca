/*
 * Edits a percentage-based PIS/COFINS rate, with its base, rate, three deduction flags and a
 * retention type chosen from a list of every TipoRetencaoPisCofins value. Validation attributes
 * reject a zero or negative base and rate. Dto copies the current property values and the selected
 * retention value into a new PISCOFINSDto. The CST view model creates it for a Percentual
 * selection and re-raises its property changes.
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
    public class PercentualPISCOFINSViewModel : ViewModelValidationBase, ITributadoPISCOFINS
    {
        public PercentualPISCOFINSViewModel(decimal baseCalculo, decimal percentual, bool abaterValorPisCofinsDoTotalLiquido,
                                            bool isSaida, bool abaterIcmsBaseCalculoPisCofins, bool abaterFreteBaseCalculoPisCofins, TipoRetencaoPisCofins tipoRetencaoPisCofins)
        {
            BaseCalculo = baseCalculo;
            Percentual = percentual;
            AbaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
            // The deduct-from-net-total option is shown only for an output CST with
            // TransmitirNotaFiscalServico enabled; AbaterValorPisCofinsDoTotalLiquido is still set
            // from the argument either way.
            MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido = isSaida && ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor;
            TiposRetencaoPisCofins = new Lista<KeyValuePair<string, TipoRetencaoPisCofins>>();
            // The list is filled with the enum's name and value pairs and then positioned on the
            // pair whose value equals the retention type passed in.
            TiposRetencaoPisCofins.Adicionar(HelperEnum.ObterParDeValores<TipoRetencaoPisCofins>());
            TiposRetencaoPisCofins.Posicionar(a => a.Value.Equals(tipoRetencaoPisCofins));
        }

        /// <summary>
        /// Zero fails as well as negatives, so a new record starting at 0 reports this message
        /// until a positive base is entered.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "A 'Base de Cálculo' deve ser maior que zero.")]
        public decimal BaseCalculo
        {
            get { return GetProperty(() => BaseCalculo); }
            set { SetProperty(() => BaseCalculo, value); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Percentual' deve ser maior que zero.")]
        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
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
        /// BaseCalculo is written to PercentualBaseCalculo. The retention type is read from the
        /// list's current selection rather than from the constructor argument, so a changed choice
        /// is included.
        /// </summary>
        public PISCOFINSDto Dto()
        {            
            return new PISCOFINSDto
            {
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
