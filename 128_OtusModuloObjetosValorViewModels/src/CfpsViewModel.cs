/*
 * Wraps a CfpsDto as three notifying properties: Codigo, Descricao and ToText.
 * ProjectedAsViewModel copies them from the Dto. Unlike the CFOP wrapper, ToText is stored rather
 * than computed and carries no change callback.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CfpsViewModel : ViewModelDtoBase<CfpsDto>
    {
        public CfpsViewModel()
        {
        }

        public CfpsViewModel(CfpsDto dto)
            : base(dto)
        {
        }

        public int Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        } 

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string ToText
        {
            get { return GetProperty(() => ToText); }
            set { SetProperty(() => ToText, value);
            }
        }

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            // The cast reads ToText through its BaseDto declaration rather than through CfpsDto.
            ToText = ((BaseDto)Dto).ToText;
        }
    }
}
