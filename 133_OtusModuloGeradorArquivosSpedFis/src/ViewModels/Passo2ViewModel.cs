/*
 * Maps the DTO's file purpose onto two booleans, ArquivoOriginal and ArquivoSubstituto, and back.
 * Only the flag matching the loaded purpose is set true.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo2ViewModel :ViewModelDtoBase<GeradorArquivoSpedFiscalDto>
    {
        public Passo2ViewModel(GeradorArquivoSpedFiscalDto dto)
            :base(dto)
        {
            
        }

        public bool ArquivoOriginal
        {
            get { return GetProperty(() => ArquivoOriginal); }
            set { SetProperty(() => ArquivoOriginal, value); }
        }

        public bool ArquivoSubstituto
        {
            get { return GetProperty(() => ArquivoSubstituto); }
            set { SetProperty(() => ArquivoSubstituto, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Any other purpose value leaves both flags false.
            switch (Dto.FinalidadeArquivoSpedFiscal)
            {
                case FinalidadeSpedFiscal.Original:
                    ArquivoOriginal = true;
                    break;
                case FinalidadeSpedFiscal.Substituto:
                    ArquivoSubstituto = true;
                    break;
            }
        }
        
        public override void  AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as GeradorArquivoSpedFiscalDto;

            if (dtoConvertido.IsNull())
                return;

            // Only ArquivoOriginal is checked, so both flags false still writes Substituto.
            dtoConvertido.FinalidadeArquivoSpedFiscal = ArquivoOriginal ? FinalidadeSpedFiscal.Original 
                : FinalidadeSpedFiscal.Substituto;

            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
