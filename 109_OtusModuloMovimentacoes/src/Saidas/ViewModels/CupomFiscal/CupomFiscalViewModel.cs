/*
 * Defines a non-editable detail view model for cupom fiscal movements, plus the empty form type it
 * reports. CupomFiscalViewModel takes all movement fields and behavior from MovimentacaoViewModel.
 * It overrides only identity and permission members: the form and principal types it names, the
 * title, the module id, DireitoManter 0, PodeEditar false and an empty FichaAtualizar.
 * Constructing it from a dto stamps that dto's Tipo as CupomFiscal, and projection always sets
 * CalculadoPeloSistema.
 */
#region

using System;
using System.Windows;
using MelriRa.Application.Main.Dto.CaixaFluxo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Estoques;
using MelriRa.Application.Main.Dto.Movimentacoes.Financeiros;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.Formas;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.Naturezas;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.Situacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.TiposContabeis;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.TiposDevolvidos;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.TiposFaturamentos;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.TiposFinalidadesNfes;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.TiposOperacoesPlanosContas;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.TiposPisCofinses;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.TiposRetencoesIss;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.Uso;
using MelriRa.Application.Main.Dto.Movimentacoes.Produtos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Converters;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ContratosNegocios.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Eventos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using MelriRa.Infrastructure.Crosscutting.Util.DynamicInstance;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Services.Caixas.Interfaces;
using Prism.Events;

#endregion

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.CupomFiscal
{
    /// <summary>
    /// Adds nothing to FormularioEntity; ObterTipoFormulario returns this type.
    /// </summary>
    public class CupomFiscalFormulario : FormularioEntity<MovimentacaoBaseDto>
    {
        public CupomFiscalFormulario(MovimentacaoBaseDto dto) : base(dto)
        {
        }
    }

    public class CupomFiscalViewModel : MovimentacaoViewModel
    {
        /// <summary>
        /// The person check accepts only values that are PessoaDto, with the message "Pessoa
        /// inválida" and the ClienteFornecedor registration kind. The initializer covers the
        /// parameterless constructor, and the dto constructor assigns an equal validator again.
        /// </summary>
        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter { get; } =
            new ValidateParameterPessoa<PessoaDto>(
                x => x.Is<PessoaDto>(),
                "Pessoa inválida",
                TipoPessoaCadastro.ClienteFornecedor);

        /// <summary>
        /// Leaves Dto.Tipo as it is, unlike the dto constructor.
        /// </summary>
        public CupomFiscalViewModel()
        {
        }

        public CupomFiscalViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
            ValidatePessoaCommandParameter =
                new ValidateParameterPessoa<PessoaDto>(
                    x => x.Is<PessoaDto>(),
                    "Pessoa inválida",
                    TipoPessoaCadastro.ClienteFornecedor);
            // Overwrites whatever type the incoming dto carried, so any dto passed here is marked
            // as a CupomFiscal movement.
            Dto.Tipo = TipoMovimentacao.CupomFiscal;
        }

        public override string ToTituloFicha()
        {
            return TipoMovimentacao.CupomFiscal.RetornarDescricao();
        }

        public override string FichaAtualizar => string.Empty;

        public override int Modulo => (int) EnumModulo.Movimentacoes;

        /// <summary>
        /// With DireitoManter 0 and PodeEditar false, this document type is shown but not edited.
        /// </summary>
        public override int DireitoManter => 0;

        public override bool PodeEditar => false;
        public override Type ObterTipoFormulario()
        {
            return typeof (CupomFiscalFormulario);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof (CupomFiscalViewModel);
        }

        /// <summary>
        /// Sets CalculadoPeloSistema to true unconditionally each time this projection step runs.
        /// </summary>
        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            CalculadoPeloSistema = true;
        }
    }
}
