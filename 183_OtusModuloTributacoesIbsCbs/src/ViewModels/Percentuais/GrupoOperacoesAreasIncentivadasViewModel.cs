/*
 * Presents a percentage record's incentivized-area operations group for editing.
 * ProjectedAsViewModel copies the DTO into bindable properties and builds the choice list for the
 * zone application type. ObterDto then builds a new DTO from the current values.
 * ProjectedAsViewModel must run before ObterDto, because ObterDto reads the list's selected item.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais
{
    public class GrupoOperacoesAreasIncentivadasViewModel : ViewModelDtoBase<GrupoOperacoesAreasIncentivadasDto>
    { 
        public GrupoOperacoesAreasIncentivadasViewModel(GrupoOperacoesAreasIncentivadasDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Plain auto-property with no change notification; ProjectedAsViewModel assigns a new list
        /// to it every time it runs.
        /// </summary>
        public Lista<KeyValuePair<string, TipoAplicacaoAliquotaZonaFranca>> TipoAplicacaoAliquotaZonaFranca { get; set; }

        public string NumeroProcessoSuframa
        {
            get => GetProperty(() => NumeroProcessoSuframa);
            set => SetProperty(() => NumeroProcessoSuframa, value);
        }

        public decimal PercentualEfetivoSemReducao
        {
            get => GetProperty(() => PercentualEfetivoSemReducao);
            set => SetProperty(() => PercentualEfetivoSemReducao, value);
        }

        public override void ProjectedAsViewModel()
        {
            TipoAplicacaoAliquotaZonaFranca = new Lista<KeyValuePair<string, TipoAplicacaoAliquotaZonaFranca>>();
            // Fills the list with the enum's name/value pairs from HelperEnum, then positions it
            // on the entry whose Value equals the one stored in the DTO.
            TipoAplicacaoAliquotaZonaFranca.Adicionar(HelperEnum.ObterParDeValores<TipoAplicacaoAliquotaZonaFranca>());
            TipoAplicacaoAliquotaZonaFranca.Posicionar(x => x.Value == Dto.TipoAplicacaoAliquotaZonaFranca);

            NumeroProcessoSuframa = Dto.NumeroProcessoSuframa;
            PercentualEfetivoSemReducao = Dto.PercentualEfetivoSemReducao;
        }

        public GrupoOperacoesAreasIncentivadasDto ObterDto()
        {
            // Builds a new instance and does not write into Dto, so the DTO given to the
            // constructor is left unchanged.
            return new GrupoOperacoesAreasIncentivadasDto
            {
                 TipoAplicacaoAliquotaZonaFranca = TipoAplicacaoAliquotaZonaFranca.ItemSelecionado.Value,
                 NumeroProcessoSuframa = NumeroProcessoSuframa,
                 PercentualEfetivoSemReducao = PercentualEfetivoSemReducao
            };
        }
    }
}
