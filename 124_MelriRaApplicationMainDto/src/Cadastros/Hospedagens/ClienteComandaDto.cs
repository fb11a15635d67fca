/*
 * Holds the details of a guest linked to a comanda number, along with a null-object subtype. The
 * subtype's getters always return empty strings, null-object nested DTOs, an empty phone list,
 * true for Adulto and 0 for Comanda. The base class starts its members at those same defaults, so
 * a new instance and the null object read alike until a setter is used. The null subtype overrides
 * only getters, so values assigned to it are stored but never read back.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
	/// <summary>
	/// KnownType lets DataContractSerializer accept a ClienteComandaDtoNull wherever a
	/// ClienteComandaDto is declared.
	/// </summary>
	[KnownType(typeof(ClienteComandaDtoNull))]
	public class ClienteComandaDto : EntityDto
	{
		public virtual string PessoaReferencia { get; set; } = string.Empty;

		public virtual string PessoaNome { get; set; } = string.Empty;

		public virtual string PessoaDocumento { get; set; } = string.Empty;

		public virtual string TipoPessoa { get; set; } = string.Empty;

		/// <summary>
		/// Nested DTOs start as their null-object subtypes instead of null, so a new instance holds
		/// no null reference here.
		/// </summary>
		public virtual PaisDto Nacionalidade { get; set; } = new PaisDtoNull();

		public virtual GeneroDto Genero { get; set; } = new GeneroDtoNull();

		public virtual RacaDto Raca { get; set; } = new RacaDtoNull();

		public virtual DeficienciaDto Deficiencia { get; set; } = new DeficienciaDtoNull();

		public virtual OpcoesDeficienciaDto OpcaoDeficiencia { get; set; } = new OpcoesDeficienciaDtoNull();

		public virtual IEnumerable<string> Telefone { get; set; } = new List<string>();

		public virtual bool Adulto { get; set; } = true;
		/// <summary>
		/// This property is not virtual, so it reads through the overridden Adulto getter; on the
		/// null subtype that gives true and "Sim".
		/// </summary>
		public string AdultoToText => Adulto ? "Sim" : "Não";

		public virtual int Comanda { get; set; }
	}

	/// <summary>
	/// Only these three getters are overridden, each returning empty or zero.
	/// </summary>
	public class ProdutosConsumidosQuartoDtoNull : ProdutosConsumidosQuartoDto
	{
		public override string ProdutoReferencia => string.Empty;
		public override decimal QuantidadeConsumida => decimal.Zero;
		public override decimal PrecoUnitario => decimal.Zero;
	}

	public class ClienteComandaDtoNull : ClienteComandaDto
	{
		public override string PessoaReferencia => string.Empty;
		public override string PessoaNome => string.Empty;
		public override string PessoaDocumento => string.Empty;
		public override string TipoPessoa => string.Empty;
		/// <summary>
		/// Each read builds a new null DTO, so two reads never return the same reference.
		/// </summary>
		public override PaisDto Nacionalidade => new PaisDtoNull();
		public override GeneroDto Genero => new GeneroDtoNull();
		public override RacaDto Raca => new RacaDtoNull();
		public override DeficienciaDto Deficiencia => new DeficienciaDtoNull();
		public override OpcoesDeficienciaDto OpcaoDeficiencia => new OpcoesDeficienciaDtoNull();
		public override IEnumerable<string> Telefone => new List<string>();
		public override bool Adulto => true;
		public override int Comanda => 0;
	}
}
