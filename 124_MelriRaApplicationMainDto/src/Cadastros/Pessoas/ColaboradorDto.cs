/*
 * Abstract base holding the Comissao, Meta, RegiaoAtuacao and Pin of a collaborator DTO. Fields
 * start as null objects or empty strings, so reads never yield null unless a caller assigns one.
 */
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public abstract class ColaboradorDto
	{
		private ComissaoDto _comissao = new ComissaoDtoNull();
		public virtual ComissaoDto Comissao
		{
			get => _comissao;
			set => _comissao = value;
		}
		/// <summary>
		/// BaseCalculoComissao defaults to ValorCustoCompra. PercentualComissao starts at zero.
		/// </summary>
		public virtual BaseCalculoComissao BaseCalculoComissao { get; set; } = BaseCalculoComissao.ValorCustoCompra;
		public virtual decimal PercentualComissao { get; set; }
		private string _regiaoAtuacao = string.Empty;
		public virtual string RegiaoAtuacao
		{
			get => _regiaoAtuacao;
			set => _regiaoAtuacao = value;
		}
		private string _pin = string.Empty;
		public virtual string Pin
		{
			get => _pin;
			set => _pin = value;
		}
		private MetaDto _meta = new MetaDtoNull();
		public virtual MetaDto Meta
		{
			get => _meta;
			set => _meta = value;
		}
	}
}
