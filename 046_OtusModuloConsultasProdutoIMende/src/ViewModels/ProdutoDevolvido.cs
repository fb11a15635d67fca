/*
 * Holds one returned product from the history query: identifier, code, description, motive and
 * dates are set once in the constructor and can be changed only by this class or subclasses. Two
 * settable links are added later: the company product record to correct and the catalog product
 * chosen as its replacement.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.DescricaoProdutos;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
	public class ProdutoDevolvido : BindableBase
	{
		public ProdutoDevolvido( long id, string codigo, string descricao, string motivoDevolucao, DateTime? dataInclusao, DateTime? dataDevolucao )
		{
			Id = id;
			Codigo = codigo;
			Descricao = descricao;
			MotivoDevolucao = motivoDevolucao;
			DataInclusao = dataInclusao;
			DataDevolucao = dataDevolucao;
		}

		public long Id { get; protected set; }

		public string Codigo { get; protected set; }

		public string Descricao { get; protected set; }

		public string MotivoDevolucao { get; protected set; }

		public DateTime? DataInclusao { get; protected set; }

		public DateTime? DataDevolucao { get; protected set; }

		/// <summary>
		/// Raises change notification, unlike the fixed fields; CorrigirCadastroViewModel reads its
		/// description and the correction callback writes into it, so it must be set before that
		/// flow starts.
		/// </summary>
		public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
		{
			get { return GetProperty( () => ProdutoServicoEmpresa ); }
			set { SetProperty( () => ProdutoServicoEmpresa, value ); }
		}

		/// <summary>
		/// Plain property without change notification; set by
		/// CorrigirCadastroViewModel.AtualizarDto and null until a replacement is picked.
		/// </summary>
		public Produto ProdutoRelacionado { get; set; }

		public void SetarProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresa)
		{
			ProdutoServicoEmpresa = produtoServicoEmpresa;
		}
	}
}
