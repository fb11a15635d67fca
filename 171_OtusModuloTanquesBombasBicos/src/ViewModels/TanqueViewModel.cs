/*
 * A view model for a fuel tank record that copies Ativo, Numero, Descricao and Capacidade from a
 * TanqueDto into validated properties and back again. It also supplies the list and detail titles
 * and builds the form for the tank.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.View;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
	public class TanqueViewModel : ViewModelAtivoBase<TanqueDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase
	{
		public TanqueViewModel()
		{}

		public TanqueViewModel(TanqueDto dto) : base(dto)
		{}

		/// <summary>
		/// The default value 0 falls outside the range, so an unset number fails with the
		/// required-field message.
		/// </summary>
		[Range(1, int.MaxValue, ErrorMessage = "O campo 'Número' é obrigatório.")]
		public int Numero
		{
			get { return GetProperty(() => Numero); }
			set { SetProperty(() => Numero, value); }
		}

		[Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
		public string Descricao
		{
			get { return GetProperty(() => Descricao); }
			set { SetProperty(() => Descricao, value); }
		}

		/// <summary>
		/// A capacity of 0 fails the lower bound of 0.01, so a zero capacity is reported as
		/// missing.
		/// </summary>
		[Range(0.01, 7.922816251426434e+28, ErrorMessage = "O campo 'Capacidade nominal' é obrigatório.")]
		public decimal Capacidade
		{
			get { return GetProperty(() => Capacidade); }
			set { SetProperty(() => Capacidade, value); }
		}

		public override void ProjectedAsViewModel()
		{
			Ativo = Dto.Ativo;
			Numero = Dto.Numero;
			Descricao = Dto.Descricao;
			// The DTO's CapacidadeNominal maps to the view model's Capacidade.
			Capacidade = Dto.CapacidadeNominal;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			// The as cast gives null for any dto that is not a TanqueDto, and the IsNull check
			// guards the copies below.
			var propriedadeDto = dto as TanqueDto;
			if (propriedadeDto.IsNull())
				return;
			propriedadeDto.CapacidadeNominal = Capacidade;
			propriedadeDto.Descricao = Descricao;
			propriedadeDto.Numero = Numero;
			propriedadeDto.Ativo = Ativo;

			// The base call runs after the tank fields are filled in.
			base.AtualizarDto(ref propriedadeDto);
		}

		public String ToTituloLista()
		{ return "Tanques"; }

		public IFormulario CriarFormulario()
		{ return new TanqueFormulario(Dto); }

		public String ToTituloFicha()
		{ return "Tanque"; }
	}
}
