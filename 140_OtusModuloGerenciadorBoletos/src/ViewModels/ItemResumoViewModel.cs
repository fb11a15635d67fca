/*
 * Holds one line of a boleto processing summary: document, sacado, amounts, due and credit dates,
 * status and advance-payment details. Instances are built fluently. Init returns an empty builder,
 * and each Com… or Setar… method sets one value and returns the same instance. Criar or
 * CriarItemLancamentoNaoEncontrado then copies the accumulated values into a fresh object through
 * the private constructor. The properties are plain auto-properties, so changing them after
 * binding raises no PropertyChanged from this class.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.GerenciadorBoletos.ViewModels
{
    public class ItemResumoViewModel : BindableBase
    {
        public ItemResumoViewModel()
        {
            
        }

        /// <summary>
        /// Only the two factory methods call this constructor. Copying every field into a separate
        /// instance means later calls on the builder leave items already created unchanged.
        /// </summary>
        private ItemResumoViewModel(string numeroDocumento, string sacado, decimal valor, 
                                    DateTime vencimento, string nossoNumero, string statusProcessamentoBoleto, 
                                    DateTime? dataCredito, Decimal valorCredito, bool quitadoNoSistema,
                                    string descricaoConta, string usoEmpresa, bool antecipado, DateTime dataAntecipacao)
        {
            NumeroDocumento = numeroDocumento;
            Sacado = sacado;
            Valor = valor;
            Vencimento = vencimento;
            NossoNumero = nossoNumero;
            StatusProcessamentoBoleto = statusProcessamentoBoleto;
            DataCredito = dataCredito;
            ValorCredito = valorCredito;
            QuitadoNoSistema = quitadoNoSistema;
            DescricaoConta = descricaoConta;
            UsoEmpresa = usoEmpresa;
            Antecipado = antecipado;
            DataAntecipacao = dataAntecipacao;
        }

        public string NumeroDocumento { get; set; }

        public string Sacado { get; set; }

        public decimal Valor { get; set; }

        public DateTime Vencimento { get; set; }

        public string NossoNumero { get; set; }

        public string StatusProcessamentoBoleto { get; set; }

        /// <summary>
        /// Nullable, so an item may have no credit date; the other dates use plain DateTime.
        /// </summary>
        public DateTime? DataCredito { get; set; }

        public decimal ValorCredito { get; set; }

        public bool QuitadoNoSistema { get; set; }

        public string DescricaoConta { get; set; }

        public string UsoEmpresa { get; set; }

        public bool Antecipado { get; set; }

        public DateTime DataAntecipacao { get; set; }

        /// <summary>
        /// Gives an empty string when Antecipado is false, and DataAntecipacao is then ignored.
        /// Otherwise HelperDate formats the date with the day-month format after the fixed
        /// Portuguese prefix.
        /// </summary>
        public string AntecipacaoToText => Antecipado ? $"Boleto antecipado em {HelperDate.FormatarData(DataAntecipacao, FormatoData.DiaMes)}" : string.Empty;

        /// <summary>
        /// Starts the fluent chain, for example
        /// Init().ComNumeroDocumento("123").ComValor(50m).Criar().
        /// </summary>
        public static ItemResumoViewModel Init()
        {
            return new ItemResumoViewModel();
        }

        public ItemResumoViewModel ComNumeroDocumento(string numeroDocumento)
        {
            NumeroDocumento = numeroDocumento;
            return this;
        }

        public ItemResumoViewModel ComSacado(string sacado)
        {
            Sacado = sacado;
            return this;
        }

        public ItemResumoViewModel ComValor(Decimal valor)
        {
            Valor = valor;
            return this;
        }

        public ItemResumoViewModel ComDataVencimento(DateTime vencimento)
        {
            Vencimento = vencimento;
            return this;
        }

        public ItemResumoViewModel ComNossoNumero(string nossoNumero)
        {
            NossoNumero = nossoNumero;
            return this;
        }

        public ItemResumoViewModel ComStatusProcessamento(string status)
        {
            StatusProcessamentoBoleto = status;
            return this;
        }

        public ItemResumoViewModel ComDataCredito(DateTime? dataCredito)
        {
            DataCredito = dataCredito;
            return this;
        }

        public ItemResumoViewModel ComValorCredito(decimal valorCredito)
        {
            ValorCredito = valorCredito;
            return this;
        }

        public ItemResumoViewModel SetarQuitadoNoSistema(bool quitadoSistema)
        {
            QuitadoNoSistema = quitadoSistema;
            return this;
        }

        public ItemResumoViewModel ComDescricaoConta(string descricaoConta)
        {
            DescricaoConta = descricaoConta;
            return this;
        }

        public ItemResumoViewModel ComUsoEmpresa(string usoEmpresa)
        {
            UsoEmpresa = usoEmpresa;
            return this;
        }

        public ItemResumoViewModel ComAntecipado(bool antecipado)
        {
            Antecipado = antecipado;
            return this;
        }

        public ItemResumoViewModel ComDataAntecipacao(DateTime dataAntecipacao)
        {
            DataAntecipacao = dataAntecipacao;
            return this;
        }

        /// <summary>
        /// Clears QuitadoNoSistema and sets the fixed "Lançamento não encontrado" status on the
        /// builder itself before copying. Those two values therefore stay on the builder and carry
        /// into any later Criar call, while every other field keeps whatever was set earlier.
        /// </summary>
        public ItemResumoViewModel CriarItemLancamentoNaoEncontrado()
        {
            QuitadoNoSistema = false;
            StatusProcessamentoBoleto = "Lançamento não encontrado";
            return new ItemResumoViewModel(NumeroDocumento, Sacado, Valor, Vencimento, NossoNumero,
                StatusProcessamentoBoleto, DataCredito, ValorCredito, QuitadoNoSistema,
                DescricaoConta, UsoEmpresa, Antecipado, DataAntecipacao);
        }

        /// <summary>
        /// Copies the current values as they are; calling it twice yields two independent items
        /// with equal data.
        /// </summary>
        public ItemResumoViewModel Criar()
        {
            return new ItemResumoViewModel(NumeroDocumento, Sacado, Valor, Vencimento, NossoNumero,
                StatusProcessamentoBoleto, DataCredito, ValorCredito, QuitadoNoSistema,
                DescricaoConta, UsoEmpresa, Antecipado, DataAntecipacao);
        }

    }
}
