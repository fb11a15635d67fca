/*
 * Price view model for ordinary products. It adds last purchase and sale data, average cost and
 * pharmacotechnical unit fields. Projection copies these from ProdutoEmpresa and Produto.
 * AtualizarDto writes back only the presentation price, unit quantity and unit, then defers to the
 * base. The sale-price parameter opens a calculation view priced from either cost or average cost.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Globalization;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Precos
{
	public class PrecoProdutoViewModel : PrecoViewModel
	{

		public PrecoProdutoViewModel(ProdutoServicoEmpresaDto dto,
			Func<IEnumerable<ComponenteDto>> obterComponentesFunc, bool empresaIsMatriz)
			:
				base(dto, obterComponentesFunc)
		{
			EmpresaIsMatriz = empresaIsMatriz;
		}

		public bool EmpresaIsMatriz { get; }

		public DateTime? DataUltimaCompra
		{
			get => GetProperty(() => DataUltimaCompra);
			set => SetProperty(() => DataUltimaCompra, value);
		}

		public decimal PrecoUltimaCompra
		{
			get => GetProperty(() => PrecoUltimaCompra);
			set => SetProperty(() => PrecoUltimaCompra, value);
		}

		public DateTime? DataUltimaVenda
		{
			get => GetProperty(() => DataUltimaVenda);
			set => SetProperty(() => DataUltimaVenda, value);
		}

		public decimal PrecoMedio
		{
			get => GetProperty(() => PrecoMedio);
			set => SetProperty(() => PrecoMedio, value);
		}

		public decimal PrecoUnitarioApresentacao
		{
			get => GetProperty(() => PrecoUnitarioApresentacao);
			set => SetProperty(() => PrecoUnitarioApresentacao, value);
		}

		public decimal QuantidadeUnidadeFarmacotecnica
		{
			get => GetProperty(() => QuantidadeUnidadeFarmacotecnica);
			set => SetProperty(() => QuantidadeUnidadeFarmacotecnica, value);
		}

		public UnidadeFarmacotecnicaComboBoxViewModel UnidadesFarmacotecnica { get; set; }


		/// <summary>
		/// A new parameter is built on every read. When CustoBaseFormacaoPrecoVenda.Valor is 1 the
		/// base is PrecoCusto, and any other value uses PrecoMedio. For example, Valor 1 with cost
		/// 10 and average 12 sends 10. The chosen AlteracaoPrecoDto supplies the margin from
		/// Percentual and the sale price from ValorCalculado.
		/// </summary>
		public override SelecaoCommandParameter<AlteracaoPrecoDto> PrecoVendaCommandParameter
		{
			get
			{
				return new SelecaoPersonalizadoCommandParameter<AlteracaoPrecoDto>("CalculoPrecoVendaListaView",
					alteracaoPreco =>
					{
						CalculoPrecoVenda = alteracaoPreco;
						MargemLucroAplicada = alteracaoPreco.Percentual;
						PrecoVenda = alteracaoPreco.ValorCalculado;
					},
					new ParametroNumerico(ConfiguracaoDto.Entrada.CustoBaseFormacaoPrecoVenda.Valor == 1 ? PrecoCusto : PrecoMedio));
			}
		}

		public override void ProjectedAsViewModel()
		{
			base.ProjectedAsViewModel();
			DataUltimaCompra = Dto.ProdutoEmpresa.DataUltimaCompra;
			PrecoUltimaCompra = Dto.ProdutoEmpresa.ValorPrecoUltimaCompra;
			DataUltimaVenda = Dto.ProdutoEmpresa.DataUltimaVenda;
			PrecoMedio = Dto.ProdutoEmpresa.ValorCustoMedio;
			PrecoUnitarioApresentacao = Dto.ProdutoServico.Produto.PrecoUnitarioApresentacao;
			QuantidadeUnidadeFarmacotecnica = Dto.ProdutoServico.Produto.QuantidadeUnidadeFarmacotecnica;
			// A fresh combo is built on each projection. AtualizarDto and Dispose rely on it, so
			// projection must run before either.
			UnidadesFarmacotecnica = new UnidadeFarmacotecnicaComboBoxViewModel(
				Dto.ProdutoServico.Produto.UnidadeFarmacotecnica);
		}

		/// <summary>
		/// Purchase date and price, last sale date and average cost are display-only and are not
		/// written back.
		/// </summary>
		public override void AtualizarDto<T>(ref T dto)
		{
			var target = dto as ProdutoServicoEmpresaDto;
			if (target == null)
			{
				return;
			}


			target.ProdutoServico.Produto.PrecoUnitarioApresentacao = PrecoUnitarioApresentacao;
			target.ProdutoServico.Produto.QuantidadeUnidadeFarmacotecnica = QuantidadeUnidadeFarmacotecnica;
			// The DTO form of the combo's current unit is stored on the product.
			target.ProdutoServico.Produto.UnidadeFarmacotecnica = UnidadesFarmacotecnica.Dto();
			base.AtualizarDto(ref target);
		}

		public override void Dispose()
		{
			// The combo is disposed before the base class is.
			UnidadesFarmacotecnica.Dispose();
			base.Dispose();
		}
	}
}
