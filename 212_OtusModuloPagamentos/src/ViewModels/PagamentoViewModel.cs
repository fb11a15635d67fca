/*
 * Backs the payment form: it mirrors PagamentoDto fields as bindable properties, checks the dates,
 * and keeps boleto and Pix codes normalized as the user types. ProjectedAsViewModel loads the
 * values from Dto and hooks the species selection event, AtualizarDto writes them back in
 * digits-only or normalized form, and Dispose unhooks the event. Boleto input goes from the
 * LinhaDigitavelBoleto setter to NormalizarBoleto, which derives CodigoBarrasBoleto and
 * BoletoInvalido, and a reentrancy flag guards the formatted write back. ExibirDadosBoleto is
 * computed rather than stored, so a change notification for it is raised whenever the species or
 * the Pix code changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.NaturezasLancamentosFinanceiro;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;

namespace Otus.Modulo.Pagamentos.ViewModels
{
    public class PagamentoViewModel : ViewModelPagamentoRecebimentoBase<PagamentoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Set only while NormalizarBoleto writes the formatted line back, so the callback that the
        /// setter fires returns at once instead of normalizing again.
        /// </summary>
        private bool _normalizandoBoleto;

        public PagamentoViewModel()
        {
            
        }

        public PagamentoViewModel(PagamentoDto dto) : base(dto)
        {
            
        }

        public DateTime DataEmissao
        {
            get { return GetProperty(()=>DataEmissao); }
            // Each change rechecks both dates through ValidarDatas.
            set { SetProperty(()=>DataEmissao, value, ValidarDatas); }
        }

        public bool PodeAlterarDataEmissao
        {
            get { return DadosSistema.PodeAlterarDataEmissaoPagamento; }
        }

        public bool ExibirDadosBoleto
        {
            get
            {
                // True for species codes 8 and 10, or when either code field already holds text,
                // so a saved boleto or Pix code stays visible even after the species changes.
                return Especies?.ItemSelecionado?.Codigo == 8 ||
                       Especies?.ItemSelecionado?.Codigo == 10 ||
                       !string.IsNullOrEmpty(LinhaDigitavelBoleto) ||
                       !string.IsNullOrEmpty(PixCopiaECola);
            }
        }

        public string LinhaDigitavelBoleto
        {
            get { return GetProperty(()=>LinhaDigitavelBoleto); }
            // Setting the line triggers normalization, which derives the barcode and may rewrite
            // this same property in formatted form.
            set { SetProperty(()=>LinhaDigitavelBoleto, value, NormalizarBoleto); }
        }

        public string CodigoBarrasBoleto
        {
            get { return GetProperty(()=>CodigoBarrasBoleto); }
            set { SetProperty(()=>CodigoBarrasBoleto, value); }
        }

        public string PixCopiaECola
        {
            get { return GetProperty(()=>PixCopiaECola); }
            set { SetProperty(()=>PixCopiaECola, value, ValidarPix); }
        }

        public bool BoletoInvalido
        {
            get { return GetProperty(()=>BoletoInvalido); }
            private set { SetProperty(()=>BoletoInvalido, value); }
        }

        public bool PixInvalido
        {
            get { return GetProperty(()=>PixInvalido); }
            private set { SetProperty(()=>PixInvalido, value); }
        }

        private void NormalizarBoleto()
        {
            if (_normalizandoBoleto)
            {
                return;
            }

            // When normalization fails the barcode is cleared, and BoletoInvalido flags only
            // non-blank input, so emptying the field shows no error.
            if (!CodigoBoleto.TentarNormalizar(LinhaDigitavelBoleto, out var codigo, out var codigoBarras))
            {
                CodigoBarrasBoleto = string.Empty;
                BoletoInvalido = !string.IsNullOrWhiteSpace(LinhaDigitavelBoleto);
                return;
            }

            CodigoBarrasBoleto = codigoBarras;
            // A line that normalizes but fails CodigoBoleto.Valido still fills the barcode and is
            // only flagged.
            BoletoInvalido = !CodigoBoleto.Valido(codigo);

            // The flag brackets the write back so that NormalizarBoleto, called again by the
            // setter, exits early; without it the formatting would recurse.
            _normalizandoBoleto = true;
            LinhaDigitavelBoleto = CodigoBoleto.Formatar(codigo);
            _normalizandoBoleto = false;
        }

        private void ValidarPix()
        {
            // Writes through the property setter, so when normalization changes the text the
            // setter runs ValidarPix again with the normalized value.
            PixCopiaECola = CodigoPix.Normalizar(PixCopiaECola);
            // An empty code is never marked invalid.
            PixInvalido = !string.IsNullOrEmpty(PixCopiaECola) && !CodigoPix.Valido(PixCopiaECola);
            RaisePropertyChanged(()=>ExibirDadosBoleto);
        }

        /// <summary>
        /// Subscribed in ProjectedAsViewModel so that a change of species re-evaluates the computed
        /// ExibirDadosBoleto in the view.
        /// </summary>
        private void EspeciesOnAlterouItemSelecionadoEvent(object sender, EspeciePagamentoDto especiePagamentoDto)
        {
            RaisePropertyChanged(()=>ExibirDadosBoleto);
        }

        public IEnumerable<string> ComissoesReferencias { get; set; }

        /// <summary>
        /// Checked by the static ValidarVencimento through CustomValidation, in addition to
        /// ValidarDatas running on each set.
        /// </summary>
        [CustomValidation(typeof(PagamentoViewModel), "ValidarVencimento", ErrorMessage = "O campo 'Vencimento' foi gerado para um final de semana.")]
        public DateTime Vencimento
        {
            get { return GetProperty(()=>Vencimento); }
            set { SetProperty(()=>Vencimento, value, ValidarDatas); }
        }

        /// <summary>
        /// Emission after the due date, or emission later than today, marks the form invalid; for
        /// example, emission on the 10th with a due date on the 5th fails.
        /// </summary>
        public void ValidarDatas()
        {
            if(DataEmissao.Date > Vencimento.Date)
                Valido = false;

            if(DataEmissao.Date > DateTime.Now.Date)
                Valido = false;
        }

        public static ValidationResult ValidarVencimento(object value, ValidationContext context)
        {
            // With the weekend-avoidance setting turned off, every date passes.
            if (!DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor)
                return ValidationResult.Success;

            // A value that is not a DateTime falls back to now, so it passes or fails by the
            // current weekday.
            var data = value as DateTime? ?? DateTime.Now;

            // Saturday and Sunday fail; DataAnnotations replaces the empty message with the
            // attribute's ErrorMessage.
            return data.DayOfWeek == DayOfWeek.Saturday || data.DayOfWeek == DayOfWeek.Sunday
                ? new ValidationResult(string.Empty)
                : ValidationResult.Success;
        }

        public SelecaoCommandParameter<PredefinicaoLancamentoFinanceiroDto> PredefinicaoLancamentoFinanceiroCommandParameter
        {
            get
            {
                // A new parameter is built on every read, and its callback appends the chosen
                // predefinition's description and observation with a single separating space, so
                // "Aluguel  " plus "Maio" becomes "Aluguel Maio".
                return new SelecaoCommandParameter<PredefinicaoLancamentoFinanceiroDto>("PredefinicaoLancamentoFinanceiroListaView", predefinicaoLancamentoFinanceiro =>
                {
                    if (!string.IsNullOrEmpty(Descricao))
                    {
                        Descricao = Descricao.TrimEnd() + " ";
                    }

                    Descricao += string.Join(" ", predefinicaoLancamentoFinanceiro.Descricao);

                    if (!string.IsNullOrEmpty(Observacao))
                    {
                        Observacao = Observacao.TrimEnd() + " ";
                    }

                    Observacao += string.Join(" ", predefinicaoLancamentoFinanceiro.Observacao);

                    // A null-object DTO marks an absent plan, so only a real plan is added and
                    // positioned; matching by CodigoUnico reuses an existing entry instead of
                    // adding a duplicate.
                    if (HelperObject.IsNot<PlanoContaDtoNull>(predefinicaoLancamentoFinanceiro.PlanoConta))
                    {
                        if (!PlanosConta.Existe(x => x.CodigoUnico.Equals(predefinicaoLancamentoFinanceiro.PlanoConta.CodigoUnico)))
                        {
                            PlanosConta.Adicionar(predefinicaoLancamentoFinanceiro.PlanoConta);
                        }

                        PlanosConta.Posicionar(x => x.CodigoUnico.Equals(predefinicaoLancamentoFinanceiro.PlanoConta.CodigoUnico));
                    }

                    if (HelperObject.IsNot<CentroCustoDtoNull>(predefinicaoLancamentoFinanceiro.CentroCusto))
                    {
                        if (!CentrosCusto.Existe(x => x.CodigoUnico.Equals(predefinicaoLancamentoFinanceiro.CentroCusto.CodigoUnico)))
                        {
                            CentrosCusto.Adicionar(predefinicaoLancamentoFinanceiro.CentroCusto);
                        }

                        CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(predefinicaoLancamentoFinanceiro.CentroCusto.CodigoUnico));
                    }
                }, true);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // A MinValue date means unset and becomes now; both dates are set before the base
            // projection, and each assignment runs ValidarDatas.
            DataEmissao = Dto.DataEmissao == DateTime.MinValue ? DateTime.Now : Dto.DataEmissao;
            Vencimento = Dto.DataVencimento == DateTime.MinValue ? DateTime.Now : Dto.DataVencimento;
            base.ProjectedAsViewModel();
            // Setting the line runs NormalizarBoleto, which overwrites CodigoBarrasBoleto, so the
            // next line puts the stored barcode back.
            LinhaDigitavelBoleto = Dto.LinhaDigitavelBoleto;
            CodigoBarrasBoleto = Dto.CodigoBarrasBoleto;
            PixCopiaECola = Dto.PixCopiaECola;
            // Removing the handler before adding it keeps a single subscription even when
            // projection runs more than once.
            Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;
            Especies.AlterouItemSelecionadoEvent += EspeciesOnAlterouItemSelecionadoEvent;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only PagamentoDto targets are written; any other target is left untouched.
            if (HelperObject.IsNull(dto as PagamentoDto)) return;
            var pagamento = (dto as PagamentoDto);
            pagamento.DataEmissao = DataEmissao;
            pagamento.DataVencimento = Vencimento;
            // Stored boleto values keep digits only, which strips the formatting added by
            // NormalizarBoleto.
            pagamento.LinhaDigitavelBoleto = CodigoBoleto.SomenteNumeros(LinhaDigitavelBoleto);
            pagamento.CodigoBarrasBoleto = CodigoBoleto.SomenteNumeros(CodigoBarrasBoleto);
            pagamento.PixCopiaECola = CodigoPix.Normalizar(PixCopiaECola);
            base.AtualizarDto(ref pagamento);
        }

        /// <summary>
        /// The list title is plural and the form title in ToTituloFicha is singular, both fixed
        /// strings.
        /// </summary>
        public string ToTituloLista()
        {
            return "Contas a pagar";
        }

        public IFormulario CriarFormulario()
        {
            // The form is built from Dto rather than from the edited properties, so edits appear
            // in it only after AtualizarDto has copied them back.
            return new PagamentoFormulario(Dto, ComissoesReferencias);
        }

        public string ToTituloFicha()
        {
            return "Conta a pagar";
        }

        /// <summary>
        /// Unhooks the species handler, when Especies is set, before clearing the account data and
        /// calling the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (HelperObject.IsNotNull(Especies))
            {
                Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;
            }

            Contas.Clear();
            Conta = null;
            base.Dispose();
        }
    }
}
