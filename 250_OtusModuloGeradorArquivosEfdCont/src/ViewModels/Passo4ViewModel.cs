/*
 * Maps the credit-apportionment method and five gross-revenue amounts between
 * GeradorArquivoEfdContribuicaoDto and bindable properties. ProjectedAsViewModel sets the Direta
 * or RateioProporcional flag from the DTO's indicator, then copies the five revenues. AtualizarDto
 * writes back the indicator, derived from Direta alone, and the five revenues, then calls the base
 * implementation. Direta's setter passes OnAlterouDireta to SetProperty, and that method zeroes
 * all five revenues. Through this callback, the method choice and the amounts are coupled.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo4ViewModel : ViewModelDtoBase<GeradorArquivoEfdContribuicaoDto>
    {
        public Passo4ViewModel()
        {
            
        }

        public Passo4ViewModel(GeradorArquivoEfdContribuicaoDto dto) : base(dto)
        {
        }

        public bool Direta
        {
            get { return GetProperty(() => Direta); }
            set { SetProperty(() => Direta, value, OnAlterouDireta); }
        }

        /// <summary>
        /// Zeroes all five revenue amounts when Direta is true and leaves them alone when it is
        /// false. For example, a ReceitaBrutaTotal of 1500.00 becomes 0 once Direta is true, and
        /// AtualizarDto then stores 0 in the DTO.
        /// </summary>
        private void OnAlterouDireta()
        {
            if (Direta == false)
                return;

            ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno = decimal.Zero;
            ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno = decimal.Zero;
            ReceitaBrutaNaoCumulativaExportacao = decimal.Zero;
            ReceitaBrutaCumulativa = decimal.Zero;
            ReceitaBrutaTotal = decimal.Zero;
        }

        public bool RateioProporcional
        {
            get { return GetProperty(() => RateioProporcional); }
            set { SetProperty(() => RateioProporcional, value); }
        }

        public IndicadorDeMetodoDeApropriacaoDeCreditos IndicadorDeMetodoDeApropriacaoDeCreditos
        {
            // Only Direta is read. When it is false, the result is RateioProporcional whether or
            // not the RateioProporcional flag is set.
            get { return Direta ? IndicadorDeMetodoDeApropriacaoDeCreditos.Direta : IndicadorDeMetodoDeApropriacaoDeCreditos.RateioProporcional; }
        }

        public decimal ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno
        {
            get { return GetProperty(() => ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno); }
            set { SetProperty(() => ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno, value); }
        }

        public decimal ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno
        {
            get { return GetProperty(() => ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno); }
            set { SetProperty(() => ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno, value); }
        }

        public decimal ReceitaBrutaNaoCumulativaExportacao
        {
            get { return GetProperty(() => ReceitaBrutaNaoCumulativaExportacao); }
            set { SetProperty(() => ReceitaBrutaNaoCumulativaExportacao, value); }
        }

        public decimal ReceitaBrutaCumulativa
        {
            get { return GetProperty(() => ReceitaBrutaCumulativa); }
            set { SetProperty(() => ReceitaBrutaCumulativa, value); }
        }

        public decimal ReceitaBrutaTotal
        {
            get { return GetProperty(() => ReceitaBrutaTotal); }
            set { SetProperty(() => ReceitaBrutaTotal, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // The method flag is set before the revenues are copied. If the Direta callback runs
            // during this assignment, the zeroing happens first and the DTO's amounts then
            // overwrite it. In the reverse order, the loaded amounts would be left as zeros.
            switch (Dto.IndicadorDeMetodoDeApropriacaoDeCreditos)
	        {
                case IndicadorDeMetodoDeApropriacaoDeCreditos.Direta:
                    Direta = true;
                    break;
                case IndicadorDeMetodoDeApropriacaoDeCreditos.RateioProporcional:
                    RateioProporcional = true;
                    break;
	        }

            ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno = Dto.ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno;
            ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno = Dto.ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno;
            ReceitaBrutaNaoCumulativaExportacao = Dto.ReceitaBrutaNaoCumulativaExportacao;
            ReceitaBrutaCumulativa = Dto.ReceitaBrutaCumulativa;
            ReceitaBrutaTotal = Dto.ReceitaBrutaTotal;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If dto is of another type, the cast gives null and the method returns without
            // writing anything or calling the base.
            var updatedDto = dto as GeradorArquivoEfdContribuicaoDto;
            if (updatedDto.IsNull())
                return;

            // Revenues are written as currently held, so if Direta was chosen they are all zero.
            updatedDto.IndicadorDeMetodoDeApropriacaoDeCreditos = IndicadorDeMetodoDeApropriacaoDeCreditos;
            updatedDto.ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno = ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno;
            updatedDto.ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno = ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno;
            updatedDto.ReceitaBrutaNaoCumulativaExportacao = ReceitaBrutaNaoCumulativaExportacao;
            updatedDto.ReceitaBrutaCumulativa = ReceitaBrutaCumulativa;
            updatedDto.ReceitaBrutaTotal = ReceitaBrutaTotal;
            base.AtualizarDto(ref updatedDto);
        }
    }
}
