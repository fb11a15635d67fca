/*
 * Main view model for an inbound electronic invoice, specialising the generic electronic invoice
 * view model with the NFe finality and inbound operation nature types. The base type of the chosen
 * operation nature decides whether the person field means a supplier or a customer: both the field
 * title and the person validation rule switch on it, and a change of nature refreshes both. When a
 * person is picked, a customer with an overdue amount may meet a confirmation dialog and a
 * permission check before the base class accepts them. The other overrides supply the form type,
 * the update screen name, module and right numbers, and the editing rule.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao;
using Otus.Modulo.Movimentacoes.Resources;
using SituacoesMovimentacao = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada
{
    //NFe
    public class NotaFiscalEletronicaEntradaViewModel :
        NotaFiscalEletronicaViewModel<FinalidadeEmissaoNFe, INaturezaOperacaoEntrada>
    {
        public NotaFiscalEletronicaEntradaViewModel()
        {
        }

        /// <summary>
        /// Marks the wrapped DTO as an inbound electronic invoice whatever type it arrived with.
        /// </summary>
        public NotaFiscalEletronicaEntradaViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
            Dto.Tipo = TipoMovimentacao.NFEletronicaEntrada;
        }

        /// <summary>
        /// Internal outbound movements and outbound returns accept only an object that is exactly a
        /// FornecedorDto; every other nature accepts only an exact ClienteDto that is not the
        /// system-reserved consumer.
        /// </summary>
        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
        {
            get
            {
                switch (MovimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao)
                {
                    case TipoBaseNaturezaOperacao.MovimentoInternoSaida:
                    case TipoBaseNaturezaOperacao.SaidaRetorno:
                        return new ValidateParameterPessoa<PessoaDto>(
                            pessoaDto => pessoaDto.Fornecedor.IsExactlyObject<FornecedorDto>(),
                            Messages.CadastroTipoFornecedor,
                            TipoPessoaCadastro.Fornecedor);
                    default:
                        return new ValidateParameterPessoa<PessoaDto>(
                            pessoaDto => pessoaDto.Cliente.IsExactlyObject<ClienteDto>() && !pessoaDto.ConsumidorReservadoSistema,
                            Messages.CadastroTipoCliente,
                            TipoPessoaCadastro.Cliente);
                }
            }
        }

        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            // A new, not yet saved DTO always counts as calculated by the system; a saved one
            // keeps the flag stored in the movement.
            CalculadoPeloSistema = Dto.IsTransient() || MovimentacaoDto.CalculadoPeloSistema;
        }

        /// <summary>
        /// Uses the same switch as ValidatePessoaCommandParameter, so the caption and the
        /// validation rule stay in step.
        /// </summary>
        public string TituloCampoPessoa
        {
            get
            {
                switch (MovimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao)
                {
                    case TipoBaseNaturezaOperacao.MovimentoInternoSaida:
                    case TipoBaseNaturezaOperacao.SaidaRetorno:
                        return "Fornecedor";
                    default:
                        return "Cliente";
                }
            }
        }

        protected override void NaturezasOperacoesOnAlterouItemSelecionadoEvent(
            object sender,
            NaturezaOperacaoDto naturezaOperacao)
        {
            base.NaturezasOperacoesOnAlterouItemSelecionadoEvent(sender, naturezaOperacao);

            // After the base has applied the new nature, the title and the person validator are
            // refreshed, because both depend on the nature's base type.
            RaisePropertyChanged(() => TituloCampoPessoa);
            PessoaDetalheViewModel.AtualizarValidateParameter(ValidatePessoaCommandParameter);
        }

        /// <summary>
        /// Only a real customer whose ValorEmAtraso is above zero is screened; anyone else goes
        /// straight to the base. For example, an overdue amount of 150 with the alert setting on
        /// shows the warning, and cancelling clears the person.
        /// </summary>
        protected override void CallBackSetPropriedadePessoa(PessoaDto pessoa)
        {
            if (pessoa.Cliente.IsNot<ClienteDtoNull>() && pessoa.Cliente.ValorEmAtraso > 0)
            {
                // The alert is shown only when the defaulting-customer setting is on; with it off,
                // the check goes straight to the permission test.
                if (DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor)
                {
                    //Alerta
                    if (DialogoFactory.MostrarDialogoConfirmaInformacaoOculta
                        (
                            pessoa.Cliente.AvisoValorEmAtraso,
                            "Situação 1. Verifique!",
                            false
                        ) != System.Windows.MessageBoxResult.OK)
                    {
                        // Any answer other than OK swaps in the null person and stops here, so the
                        // base setter never sees the rejected customer.
                        PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                        return;
                    }
                }

                // A null result from the permission check means the user may not sell to
                // defaulting customers, so the person is cleared even after the user confirmed the
                // alert.
                if (
                    DadosSistema.AutenticacaoService.Instancia.VerificarPermissao
                        <MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                {
                    PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                    return;
                }
            }

            // Reached only when the person is not a defaulting customer or every check above has
            // passed.
            base.CallBackSetPropriedadePessoa(pessoa);
        }

        public override Type ObterTipoFormulario()
        {
            return typeof (NotaFiscalEletronicaEntradaFormulario);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof (NotaFiscalEletronicaEntradaViewModel);
        }

        public override string FichaAtualizar
        {
            get { return "NotaFiscalEletronicaEntradaFichaAtualizarView"; }
        }

        public override int Modulo
        {
            get { return 41; }
        }

        public override int DireitoManter
        {
            get { return 17; }
        }

        /// <summary>
        /// Editing is allowed only while the movement is in the waiting situation.
        /// </summary>
        public override bool PodeEditar
        {
            get { return Situacao.Is<SituacoesMovimentacao.Aguardando>(); }
        }

        public override string ToTituloFicha()
        {
            return TipoMovimentacao.NFEletronicaEntrada.RetornarDescricao();
        }
    }
}
