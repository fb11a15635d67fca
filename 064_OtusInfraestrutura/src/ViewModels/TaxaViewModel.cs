/*
 * Wraps a fee DTO with a code and a display text built once in the constructor; the text is not
 * rebuilt if TaxaDto is replaced later.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Infraestrutura.ViewModels
{
    public class TaxaViewModel : BindableBase
    {
        public TaxaViewModel(int codigo, TaxaDto taxaDto)
        {
            // Percentual fees put "%" after PercentualTaxa and every other type puts "R$" before
            // it, so 3 reads "Taxa: 3 %" or "Taxa: R$ 3".
            Descricao = $"{taxaDto.Descricao} - Taxa: {(taxaDto.TipoTaxa == TipoTaxa.Percentual ? $"{taxaDto.PercentualTaxa} %" : $"R$ {taxaDto.PercentualTaxa}")}";
            Codigo = codigo;
            TaxaDto = taxaDto;
        }
        
        public string Descricao {get { return GetProperty(() => Descricao); } set { SetProperty(() => Descricao, value); }}
        public int Codigo { get; set; }

        public TaxaDto TaxaDto { get; set; }
    }
}
