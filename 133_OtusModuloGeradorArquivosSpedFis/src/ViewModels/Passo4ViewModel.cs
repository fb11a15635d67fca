/*
 * Backs step 4 of the SPED Fiscal file generator. ProjectedAsViewModel copies the DTO's
 * preponderant activity, IPI contributor classification and Bloco K layout indicator into bindable
 * flags and two enum lists. AtualizarDto writes the current flag and list selections back into a
 * DTO, so projection must run first to create the lists.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo4ViewModel : ViewModelDtoBase<GeradorArquivoSpedFiscalDto>
    {
        public Passo4ViewModel(GeradorArquivoSpedFiscalDto dto) : base(dto)
        {}

        /// <summary>
        /// Industria and Outros work as a pair of choices, but AtualizarDto reads only Outros, so
        /// Outros alone decides the stored activity.
        /// </summary>
        public bool Industria
        {
            get { return GetProperty(() => Industria); }
            set { SetProperty(() => Industria, value); }
        }

        public bool Outros
        {
            get { return GetProperty(() => Outros); }
            set { SetProperty(() => Outros, value); }
        }

        public Lista<KeyValuePair<string, ClassificacaoContribuintesIPISpedFiscal>> ClassificacoesIndustria
        {
            get { return GetProperty(() => ClassificacoesIndustria); }
            set { SetProperty(() => ClassificacoesIndustria, value); }
        }

        public Lista<KeyValuePair<string, IndicadorTipoLayoutAdotadoBlocoK>> IndicadoresTipoLayoutAdotadoBlocoK
        {
            get { return GetProperty(() => IndicadoresTipoLayoutAdotadoBlocoK); }
            set { SetProperty(() => IndicadoresTipoLayoutAdotadoBlocoK, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Only the two listed activities set a flag. Any other value leaves both flags false.
            switch (Dto.AtividadeSpedFiscal)
            {
                case AtividadePreponderanteSpedFiscal.Industria_Equiparados_Industria:
                    Industria = true;
                    break;
                case AtividadePreponderanteSpedFiscal.Outros:
                    Outros = true;
                    break;
            }

            // Each list is rebuilt with every name/value pair of its enum from HelperEnum.
            // Posicionar is then given a predicate that matches the value stored in the DTO.
            ClassificacoesIndustria = new Lista<KeyValuePair<string, ClassificacaoContribuintesIPISpedFiscal>>();
            ClassificacoesIndustria.Adicionar(HelperEnum.ObterParDeValores<ClassificacaoContribuintesIPISpedFiscal>());
            ClassificacoesIndustria.Posicionar(x => x.Value.Equals(Dto.ClassificacaoContribuintesIPISpedFiscal));

            IndicadoresTipoLayoutAdotadoBlocoK = new Lista<KeyValuePair<string, IndicadorTipoLayoutAdotadoBlocoK>>();
            IndicadoresTipoLayoutAdotadoBlocoK.Adicionar(HelperEnum.ObterParDeValores<IndicadorTipoLayoutAdotadoBlocoK>());
            IndicadoresTipoLayoutAdotadoBlocoK.Posicionar(x => x.Value.Equals(Dto.IndicadorTipoLayoutAdotadoBlocoK));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The as cast gives null for any other DTO type, and that case returns without
            // touching dto or calling the base.
            var arquivoFiscalDto = dto as GeradorArquivoSpedFiscalDto;
            if (arquivoFiscalDto.IsNull())
            {
                return;
            }

            // Example: with Outros false, the result is Industria_Equiparados_Industria even if
            // Industria is also false.
            arquivoFiscalDto.AtividadeSpedFiscal = Outros ? AtividadePreponderanteSpedFiscal.Outros : AtividadePreponderanteSpedFiscal.Industria_Equiparados_Industria;
            arquivoFiscalDto.ClassificacaoContribuintesIPISpedFiscal = ClassificacoesIndustria.ItemSelecionado.Value;
            arquivoFiscalDto.IndicadorTipoLayoutAdotadoBlocoK = IndicadoresTipoLayoutAdotadoBlocoK.ItemSelecionado.Value;

            base.AtualizarDto(ref arquivoFiscalDto);
        }
    }
}
