/*
 * Describes one service line of a contract: the linked company product or service, its reference
 * string and its price, which ContratoValidoDto sums into its own Valor.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
	/// <summary>
	/// KnownType lets a DataContract serializer accept a ServicoContratoDtoNull wherever this type
	/// is declared.
	/// </summary>
	[System.Runtime.Serialization.KnownType(typeof(ServicoContratoDtoNull))]public class ServicoContratoDto : EntityDto
	{
		    private ProdutoServicoEmpresaDto _produtoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
		    public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get { return _produtoServicoEmpresa; } set { _produtoServicoEmpresa = value ?? throw new ArgumentNullException("value"); } }
		    private String _produtoServicoEmpresaReferencia = string.Empty;
		    public virtual String ProdutoServicoEmpresaReferencia { get { return _produtoServicoEmpresaReferencia; } set { _produtoServicoEmpresaReferencia = value ?? throw new ArgumentNullException("value"); } }
		    public virtual Decimal Valor { get; set; }


		public ServicoContratoDto() { }
	}
}
