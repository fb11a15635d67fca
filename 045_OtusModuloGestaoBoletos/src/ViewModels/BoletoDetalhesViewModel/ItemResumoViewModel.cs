/*
 * Holds one display row for a boleto summary, filled through a fluent builder. Init() returns an
 * empty instance, and the Com* and Setar* methods each assign one property and return the same
 * instance. Criar() or CriarItemLancamentoNaoEncontrado() then copies the accumulated values into
 * a separate new instance. The properties are plain auto-properties, so assigning them raises no
 * change notifications even though the class derives from BindableBase. AntecipacaoToText builds
 * its text from Antecipado and DataAntecipacao.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class ItemResumoViewModel : BindableBase
    {
        public ItemResumoViewModel()
        {

        }

        /// <summary>
        /// Called only by the two Criar methods, to copy the builder's current state into a
        /// detached item.
        /// </summary>
        private ItemResumoViewModel(string numeroDocumento, string sacado, Decimal valor, DateTime vencimento, string nossoNumero, string statusProcessamentoBoleto, DateTime? dataCredito, Decimal valorCredito, bool quitadoNoSistema, string descricaoConta, string usoEmpresa, bool antecipado, DateTime dataAntecipacao)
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
        /// DataCredito is nullable, unlike Vencimento and DataAntecipacao, so an item can have no
        /// credit date.
        /// </summary>
        public DateTime? DataCredito { get; set; }

        public decimal ValorCredito { get; set; }

        public bool QuitadoNoSistema { get; set; }

        public string DescricaoConta { get; set; }

        public string UsoEmpresa { get; set; }

        public bool Antecipado { get; set; }

        /// <summary>
        /// If it is never set, this keeps DateTime.MinValue. That value is never shown, because
        /// AntecipacaoToText ignores the date unless Antecipado is true.
        /// </summary>
        public DateTime DataAntecipacao { get; set; }

        public string AntecipacaoToText
        {
            get
            {
                // A non-anticipated item yields an empty string whatever DataAntecipacao holds.
                if (!Antecipado) 
                    return string.Empty;
                // The text is the fixed prefix followed by the date as HelperDate formats it with
                // the dd_MM_yyyy_HH_mm option.
                return string.Format("Boleto antecipado em {0}", HelperDate.FormatarData(DataAntecipacao, MelriRa.Infrastructure.Crosscutting.Enum.FormatoData.dd_MM_yyyy_HH_mm));
            }
        }

        /// <summary>
        /// Gives the same result as the public parameterless constructor; it is the starting point
        /// for a builder chain.
        /// </summary>
        public static ItemResumoViewModel Init()
        {
            return new ItemResumoViewModel();
        }

        /// <summary>
        /// Every builder method changes this instance and returns it, so all calls in a chain act
        /// on one object.
        /// </summary>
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

        public ItemResumoViewModel ComValor(decimal valor)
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

        /// <summary>
        /// Follows the same pattern as the Com* methods despite its different prefix.
        /// </summary>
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
        /// It sets QuitadoNoSistema to false and the status text on the builder itself before
        /// copying. A later Criar() on the same builder will therefore carry these values too.
        /// </summary>
        public ItemResumoViewModel CriarItemLancamentoNaoEncontrado()
        {
            QuitadoNoSistema = false;
            StatusProcessamentoBoleto = "Lançamento não encontrado";
            return new ItemResumoViewModel(NumeroDocumento, Sacado, Valor, Vencimento, NossoNumero, StatusProcessamentoBoleto, DataCredito, ValorCredito, QuitadoNoSistema, DescricaoConta, UsoEmpresa, Antecipado, DataAntecipacao);
        }

        /// <summary>
        /// Returns a copy, so later builder calls do not alter items already created. This lets one
        /// builder produce several items.
        /// </summary>
        public ItemResumoViewModel Criar()
        {
            return new ItemResumoViewModel(NumeroDocumento, Sacado, Valor, Vencimento, NossoNumero, StatusProcessamentoBoleto, DataCredito, ValorCredito, QuitadoNoSistema, DescricaoConta, UsoEmpresa, Antecipado, DataAntecipacao);
        }

    }
}
