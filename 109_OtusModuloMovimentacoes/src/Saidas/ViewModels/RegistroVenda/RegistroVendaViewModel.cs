/*
 * Specializes the shared movement view model for sale records: it tags the DTO with the
 * RegistroVenda type, accepts any person whose value is a PessoaDto, and gives the base class
 * fixed settings with editing turned off.
 */
using System;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.RegistroVenda
{
    public class RegistroVendaViewModel : MovimentacaoViewModel
    {
        /// <summary>
        /// Accepts every registered person kind, provided the selected value is a PessoaDto;
        /// otherwise "Pessoa inválida" is shown centered.
        /// </summary>
        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter { get; } = new ValidateParameterPessoa<PessoaDto>(
            x => x.Is<PessoaDto>(),
            "Pessoa inválida",
            TipoPessoaCadastro.Todas,
            HorizontalAlignment.Center);

        /// <summary>
        /// Leaves Dto.Tipo untouched; only the DTO constructor tags the record as a sale.
        /// </summary>
        public RegistroVendaViewModel()
        {

        }

        public RegistroVendaViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
            ValidatePessoaCommandParameter = new ValidateParameterPessoa<PessoaDto>(
                x => x.Is<PessoaDto>(),
                "Pessoa inválida",
                TipoPessoaCadastro.Todas,
                HorizontalAlignment.Center);

            // Runs after base(dto), so it replaces whatever type Dto held after base construction.
            Dto.Tipo = TipoMovimentacao.RegistroVenda;
        }

        #region Propriedades
        public override string FichaAtualizar => string.Empty;
        public override int Modulo => 42;
        public override int DireitoManter => 0;
        /// <summary>
        /// Sale records are shown read-only.
        /// </summary>
        public override bool PodeEditar => false;
        #endregion Propriedades

        #region Metodos

        public override Type ObterTipoFormulario()
        {
            throw new NotImplementedException();
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(RegistroVendaViewModel);
        }

        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            // The base class calls this when projecting, marking the movement as
            // system-calculated.
            CalculadoPeloSistema = true;
        }

        public override string ToTituloFicha()
        {
            // The title is the description attached to the RegistroVenda enum value.
            return TipoMovimentacao.RegistroVenda.RetornarDescricao();
        }
        #endregion Metodos
    }
}
