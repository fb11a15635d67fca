/*
 * Wraps a RecebimentoDto, a receivable entry, for editing. It exposes issue and due dates, an
 * IdDePagar string, a fee value and flags for the boleto and card cases. ProjectedAsViewModel
 * copies the DTO into these properties and falls back to the current time for unset dates.
 * AtualizarDto writes them back, but first uses yes/no dialogs and IRecebimentoModuleService to
 * offer inactivating or reactivating sibling installments, then derives the fee percentage and
 * calls the base. Changing either date reruns ValidarDatas, and choosing a predefinition appends
 * its texts and selects its PlanosConta and CentrosCusto entries.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Fiscal.NFe;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.Recebimentos.ViewModels
{
    public class RecebimentoViewModel : ViewModelPagamentoRecebimentoBase<RecebimentoDto>, IViewModelPrincipal
    {
        #region Construtores

        public RecebimentoViewModel() { }

        public RecebimentoViewModel(RecebimentoDto dto) : base(dto) { }

        #endregion

        #region Métodos

        public string ToTituloLista()
        {
            return "Contas a receber";
        }

        public IFormulario CriarFormulario()
        {
            return new RecebimentoFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return "Conta a receber";
        }

        #region Propriedades

        /// <summary>
        /// ValidarVencimento returns an empty message on failure, so the user sees the ErrorMessage
        /// given in this attribute.
        /// </summary>
        [CustomValidation(typeof(RecebimentoViewModel), "ValidarVencimento", ErrorMessage = "O campo 'Vencimento' foi gerado para um final de semana.")]
        public DateTime Vencimento
        {
            get { return GetProperty(() => Vencimento); }
            // Passing ValidarDatas makes the date-order check run again on every change to the due
            // date.
            set { SetProperty(() => Vencimento, value, ValidarDatas); }
        }

        public string IdDePagar
        {
            get { return GetProperty(() => IdDePagar); }
            set { SetProperty(() => IdDePagar, value, ValidarDatas); }
        }

        /// <summary>
        /// The weekend check applies only when the financial configuration flag is on, and any date
        /// passes when it is off. A value that is not a DateTime is checked as DateTime.Now, so it
        /// fails whenever validation runs on a Saturday or Sunday.
        /// </summary>
        public static ValidationResult ValidarVencimento(Object value, ValidationContext context)
        {
            if (!DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor) return ValidationResult.Success;

            var vencimento = value as DateTime? ?? DateTime.Now;

            if (vencimento.DayOfWeek == DayOfWeek.Saturday || vencimento.DayOfWeek == DayOfWeek.Sunday)
                return new ValidationResult(String.Empty);

            return ValidationResult.Success;
        }

        public DateTime DataEmissao
        {
            get { return GetProperty(() => DataEmissao); }
            set { SetProperty(() => DataEmissao, value, ValidarDatas); }
        }

        /// <summary>
        /// This method only ever sets Valido to false and never back to true. Only the date part is
        /// compared. For example, an issue date of the 10th with a due date of the 5th fails, and
        /// so does an issue date of tomorrow.
        /// </summary>
        public void ValidarDatas()
        {
            if (DataEmissao.Date > Vencimento.Date || DataEmissao.Date > DateTime.Now.Date)
                Valido = false;
        }

        public bool PodeAlterarDataEmissao { get { return DadosSistema.PodeAlterarDataEmissaoRecebimento; } }

        /// <summary>
        /// A new parameter is built on every read. The string names the list view that is opened,
        /// and the lambda runs with the predefinition the user picks.
        /// </summary>
        public SelecaoCommandParameter<PredefinicaoLancamentoFinanceiroDto> PredefinicaoLancamentoFinanceiroCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PredefinicaoLancamentoFinanceiroDto>("PredefinicaoLancamentoFinanceiroListaView",
                    predifinicaoLancamentoFinanceiro =>
                    {
                        // Trailing spaces are trimmed and one space is added so the appended text
                        // is separated; for example "Venda  " followed by "Taxa" gives "Venda
                        // Taxa". An empty field gets no leading space.
                        if (!String.IsNullOrEmpty(Descricao))
                            Descricao = Descricao.TrimEnd() + " ";
                        Descricao += String.Join(" ", predifinicaoLancamentoFinanceiro.Descricao);

                        if (!String.IsNullOrEmpty(Observacao))
                            Observacao = Observacao.TrimEnd() + " ";
                        Observacao += String.Join(" ", predifinicaoLancamentoFinanceiro.Observacao);

                        // The null-object check skips predefinitions without a chart-of-accounts
                        // entry. A missing entry is added to the list first so that Posicionar,
                        // which matches by CodigoUnico, can select it.
                        if (HelperObject.IsNot<PlanoContaDtoNull>(predifinicaoLancamentoFinanceiro.PlanoConta))
                        {
                            if (!PlanosConta.Existe(x => x.CodigoUnico.Equals(predifinicaoLancamentoFinanceiro.PlanoConta.CodigoUnico)))
                                PlanosConta.Adicionar(predifinicaoLancamentoFinanceiro.PlanoConta);

                            PlanosConta.Posicionar(x => x.CodigoUnico.Equals(predifinicaoLancamentoFinanceiro.PlanoConta.CodigoUnico));
                        }

                        // The cost center follows the same rule: add it if it is absent, then
                        // select it by CodigoUnico.
                        if (HelperObject.IsNot<CentroCustoDtoNull>(predifinicaoLancamentoFinanceiro.CentroCusto))
                        {
                            if (!CentrosCusto.Existe(x => x.CodigoUnico.Equals(predifinicaoLancamentoFinanceiro.CentroCusto.CodigoUnico)))
                                CentrosCusto.Adicionar(predifinicaoLancamentoFinanceiro.CentroCusto);

                            CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(predifinicaoLancamentoFinanceiro.CentroCusto.CodigoUnico));
                        }
                    }, true);
            }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // DateTime.MinValue marks a date that was never set, so new records open with the
            // current date and time.
            DataEmissao = Dto.DataEmissao == DateTime.MinValue ? DateTime.Now : Dto.DataEmissao;
            Vencimento = Dto.DataVencimento == DateTime.MinValue ? DateTime.Now : Dto.DataVencimento;
            IdDePagar = Dto.IdDePagar.ToStringEmptyWhenNull();

            // Editing the value is locked as soon as any Farmácia Popular or PBM reference exists.
            NaoPodeEditarValor = Dto.FarmaciaPopularReferencias.Any() || Dto.TransacaoPbmReferencias.Any();
            ValorTaxa = Dto.ValorTaxa;

            // The fee field is shown only when the runtime type of Taxa is exactly TaxaDto; any
            // derived type keeps it collapsed.
            ValorTaxaVisibility = Dto.Taxa.IsExactlyObject<TaxaDto>() ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility ValorTaxaVisibility { get; set; }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If the target is not a RecebimentoDto, nothing is written and the base update is
            // skipped too.
            var recebimentoDto = dto as RecebimentoDto;

            if (HelperObject.IsNull(recebimentoDto))
                return;

            // Verificando se é necessário inativar/ativar parcelas irrmãs.
            if (!Ativo)
            {
                var parcelas = DadosSistema.GetService().Canal<IRecebimentoModuleService, IEnumerable<RecebimentoDto>>(x =>
                    x.ObterParcelasParaInativarAtivar(recebimentoDto, true));

                if (parcelas.Any())
                {
                    // The message is singular for exactly one sibling and otherwise shows the
                    // count. The service is called to change the siblings only if the user answers
                    // Yes.
                    var result = DialogoFactory.MostrarDialogoSimNao(parcelas.Count().Equals(1) ?
                        "Foi encontrada outra parcela com o mesmo número, data de emissão e pessoa. Deseja inativá-la também?" :
                        $"Foram encontradas {parcelas.Count()} parcelas que possuem mesmo número, data de emissão e pessoa. Deseja inativar todas?");

                    if (result == MessageBoxResult.Yes)
                    {
                        DadosSistema.GetService().Canal<IRecebimentoModuleService>(x =>
                        {
                            x.InativarAtivarParcelas(parcelas, true);
                        });
                    }
                }
            }

            // This branch fires only on a transition, when the DTO being written is still inactive
            // and the view model is active, and it offers reactivation with the flag set to false.
            if (!recebimentoDto.Ativo && Ativo)
            {
                var parcelas = DadosSistema.GetService().Canal<IRecebimentoModuleService, IEnumerable<RecebimentoDto>>(x =>
                    x.ObterParcelasParaInativarAtivar(recebimentoDto, false));

                if (parcelas.Any())
                {
                    var result = DialogoFactory.MostrarDialogoSimNao(parcelas.Count().Equals(1) ?
                        "Foi encontrada outra parcela com o mesmo número, data de emissão e pessoa. Deseja ativá-la também??" :
                        $"Foram encontradas {parcelas.Count()} parcelas que possuem mesmo número, data de emissão e pessoa. Deseja ativar todas?");

                    if (result == MessageBoxResult.Yes)
                    {
                        DadosSistema.GetService().Canal<IRecebimentoModuleService>(x =>
                        {
                            x.InativarAtivarParcelas(parcelas, false);
                        });
                    }
                }
            }

            // The references are copied from the loaded Dto because this view model never edits
            // them.
            recebimentoDto.FarmaciaPopularReferencias = Dto.FarmaciaPopularReferencias;
            recebimentoDto.TransacaoPbmReferencias = Dto.TransacaoPbmReferencias;
            recebimentoDto.DataVencimento = Vencimento;
            recebimentoDto.DataEmissao = DataEmissao;
            recebimentoDto.IdDePagar = IdDePagar.ToStringEmptyWhenNull();

            // Worked example: ValorTaxa 5 with Valor 200 gives 2.5 percent. When Valor is 0 the
            // divisor becomes 1, so the percentage equals ValorTaxa times 100.
            if (recebimentoDto.Taxa.IsNot<TaxaDtoNull>())
                recebimentoDto.Taxa.PercentualTaxa = (ValorTaxa * 100) / (Valor == 0M ? 1M : Valor);

            // The base update runs after the fields specific to receivables have been set.
            base.AtualizarDto(ref recebimentoDto);
        }

        /// <summary>
        /// A record counts as a boleto when its NossoNumero is not blank.
        /// </summary>
        public bool IsBoleto { get { return !String.IsNullOrWhiteSpace(Dto.NossoNumero); } }

        public bool IsBoletoPendente
        {
            get
            {
                // A boleto is pending only while its situation is Atrasada or Pendente.
                return IsBoleto && (Situacao.Is<MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Atrasada>() ||
                    Situacao.Is<MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Pendente>());
            }
        }

        /// <summary>
        /// Unlike IsBoleto, this uses IsNullOrEmpty, so a DescricaoRede made only of whitespace
        /// still counts as a card.
        /// </summary>
        public bool IsCartao { get { return !String.IsNullOrEmpty(Dto.DescricaoRede); } }

        public bool IsBoletoAntecipado { get { return !String.IsNullOrWhiteSpace(Dto.NossoNumero) && Dto.Antecipado; } }

        public override void OnAlterouConta()
        {
            // The null-conditional chain with == true means a missing Conta or Agencia never shows
            // the warning. The warning appears only when a species is selected and it is neither
            // "Boleto" nor "Duplicata mercantil".
            if (Conta?.Agencia?.Boleto.IsNot<BoletoDtoNull>() == true && Especies.PossuiItemSelecionado &&
                Especies.ItemSelecionado.Descricao != "Boleto" &&
                Especies.ItemSelecionado.Descricao != "Duplicata mercantil")
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Essa conta está configurada para emitir boleto, certifique-se que a espécie selecionada é a correta.");
            }
        }

        public decimal ValorTaxa
        {
            get { return GetProperty(() => ValorTaxa); }
            set { SetProperty(() => ValorTaxa, value); }
        }

        public bool NaoPodeEditarValor
        {
            get { return GetProperty(() => NaoPodeEditarValor); }
            set { SetProperty(() => NaoPodeEditarValor, value); }
        }

        /// <summary>
        /// True when a boleto record now has a different Conta selected than the one stored in the
        /// loaded Dto.
        /// </summary>
        public bool AlterouContaBoleto { get { return IsBoleto && !Dto.Conta.Id.Equals(Conta.Id); } }

        #endregion

        #endregion
    }
}
