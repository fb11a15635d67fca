/*
 * Assembles the tabs of the IPI taxation form from one TributacaoIpiDto. The main, entrada and
 * saída tabs are always added. When DadosSistema.IsIndustria is true, the two remessa tabs follow,
 * each bound to its own sub-DTO of the same record.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiFormulario : FormularioEntity<TributacaoIpiDto>
    {
        public TributacaoIpiFormulario(TributacaoIpiDto dto) : base(dto)
        {
            // The main view model gets the whole DTO, while each section gets only its own IPIDto
            // part.
            var tributacaoIpiViewModel = new TributacaoIpiViewModel(Dto);

            var tributacaoIpiEntradaViewModel = new TributacaoIpiEntradaViewModel(Dto.IPIEntrada);
            var tributacaoIpiSaidaViewModel = new TributacaoIpiSaidaViewModel(Dto.IPISaida);

            AdicionarProjetarAbas(new TributacaoIpiAbaViewModel(tributacaoIpiViewModel),
                new TributacaoIpiEntradaAbaViewModel(tributacaoIpiEntradaViewModel),
                new TributacaoIpiSaidaAbaViewModel(tributacaoIpiSaidaViewModel));

            if (DadosSistema.IsIndustria)
            {
                AdicionarProjetarAbas(
                    new TributacaoIpiRemessaAbaViewModel(new TributacaoIpiRemessaEntradaViewModel(Dto.IPIRemessaEntrada)),
                    new TributacaoIpiRemessaAbaViewModel(new TributacaoIpiRemessaSaidaViewModel(Dto.IPIRemessaSaida)));
            }
        }
    }
}
