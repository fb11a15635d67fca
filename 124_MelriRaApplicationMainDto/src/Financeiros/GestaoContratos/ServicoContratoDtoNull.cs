using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
	public class ServicoContratoDtoNull : ServicoContratoDto
	{
		    public override ProdutoServicoEmpresaDto ProdutoServicoEmpresa
		    {
		        get
		        {
		            return new ProdutoServicoEmpresaDtoNull();
		        }
		    }
		    public override String ProdutoServicoEmpresaReferencia
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    /// <summary>
		    /// Only the getters are overridden, so assignments still reach the base setters, while
		    /// reads keep returning these fixed values.
		    /// </summary>
		    public override Decimal Valor
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }

		public ServicoContratoDtoNull() { }
	}
}
