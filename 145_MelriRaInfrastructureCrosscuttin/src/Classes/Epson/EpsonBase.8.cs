/*
 * Implements the Epson printer's non-fiscal operations (item sale and cancel, payments, subtotal
 * adjustments, linked receipts, report lines, withdrawals and change fund) by turning .NET values
 * into text and calling the matching EpsonDeclaracoes function. Each method follows the same
 * pattern: it builds an EcfRetorno<bool> with Result set to true, makes one device call, and
 * compares the returned int with EpsonDeclaracoes.RETORNO_SUCESSO. On a mismatch it hands the
 * return object and code to UtilEcf.AjustarRetorno; on success it logs the code with the calling
 * method's name. Several methods first look up entries in ConfiguracaoEcf, so that configuration
 * must be loaded before they are called.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Ecf.Enumeradores;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Registros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logger;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public partial class EpsonBase : EcfDefault
    {
        public override IEcfRetorno<bool> CancelarItemNaoFiscal(int numeroItem)
        {
            // Starts as success, so the caller sees true unless UtilEcf.AjustarRetorno changes it
            // after a failing device code.
            var retorno = new EcfRetorno<bool> { Result = true };
            // The item number is sent as invariant-culture text, so 7 becomes "7" whatever the
            // thread culture is.
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Cancelar_Item(numeroItem.ToString(CultureInfo.InvariantCulture));
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);

            return retorno;
        }

        public override IEcfRetorno<bool> ImprimirTextoNaoFiscal(string texto, IEcfComprovanteNaoFiscal comprovante = null)
        {
            // The predicate captures texto, so the fallback lookup searches for a receipt whose
            // Descricao equals the text being printed.
            Func<IEcfComprovanteNaoFiscal, bool> comprovantePorDescricao = x => x.Descricao == texto;
            var retorno = new EcfRetorno<bool> { Result = true };
            // A receipt the caller passes in takes precedence. Only a null argument triggers the
            // search in the configured list, and FirstOrDefault yields null when nothing matches.
            var comprovanteNaoFiscal = comprovante ?? ConfiguracaoEcf.ComprovantesNaoFiscais.FirstOrDefault(comprovantePorDescricao);
            if (comprovanteNaoFiscal == null)
            {
                // This return happens before any device call, so a missing receipt never reaches
                // the printer.
                retorno.MsgErro = "Comprovante não encontrado no cadastro.";
                retorno.Result = false;
                return retorno;
            }
            // The receipt's unit price is formatted with two decimals and its period removed.
            // Under a culture that uses a period as the decimal separator, 12.5 becomes "12.50"
            // and then "1250".
            string valorTexto = comprovanteNaoFiscal.ValorUnitario.ToString("F2").Replace(".", "");
            // texto serves both as the lookup key above and as the first argument sent to the
            // device.
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Pagamento(texto, valorTexto,
                2, "", "");
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }

        public override IEcfRetorno<bool> ImprimirTextoNaoFiscal(string texto)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // Before printing, the message passes through UtilEcf.AjustarMensagemLinhasString with
            // 40 and the printer's LinhasPulaCupom setting.
            string mensagemFormatada = UtilEcf.AjustarMensagemLinhasString(texto,40,ConfiguracaoEcf.Impressora.LinhasPulaCupom);
            int resultado = EpsonDeclaracoes.EPSON_Fiscal_Imprimir_MensagemEX(mensagemFormatada);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }

        public override IEcfRetorno<bool> ImprimirTextoNaoFiscal(int indice, decimal? valor)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // A null valor is sent as an empty string. Otherwise it is formatted the same way as
            // above, so 3.2 becomes "320".
            string valorTexto = valor.HasValue ? valor.Value.ToString("F2").Replace(".", "") : "";
            string indiceTexto = indice.ToString(CultureInfo.InvariantCulture);
          
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Vender_Item(indiceTexto, valorTexto,
                2);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }

        public override IEcfRetorno<bool> DescontoAcrescimoSubtotalizador(decimal valor, bool ehDesconto, bool ehPercentual)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // Both the ehDesconto and ehPercentual flags go straight to the device. The value text
            // is built the same way regardless of which one is set.
            string valorTexto = valor.ToString("F2").Replace(".", "");
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Desconto_Acrescimo_Subtotal(valorTexto, 2,
                                                                                         ehDesconto, ehPercentual);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }

        public override IEcfRetorno<bool> AbrirComprovanteNaoFiscalVinculado(string descricao, decimal valor, string formaPagamento, int parcelas)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // The amount and the installment count are both sent as text. For example, 150 with 3
            // installments becomes "15000" and "3".
            string valorTexto = valor.ToString("F2").Replace(".", "");
            string parcelasTexto = parcelas.ToString(CultureInfo.InvariantCulture);
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Abrir_CCD(descricao, valorTexto,
                                                                       2, parcelasTexto);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }

        public override IEcfRetorno<bool> ImprimirLinhaRelatorioFinanceiro(string parteTexto)
        {
            var retorno = new EcfRetorno<bool> { Result = true };

            // The line is passed unchanged, with no width wrapping, unlike the single-string
            // ImprimirTextoNaoFiscal overload.
            var resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Imprimir_LinhaEX(parteTexto);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);

            return retorno;
        }

        public override IEcfRetorno<bool> ImprimirLinhaRelatorioGerencial(int id)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // First throws InvalidOperationException when no configured report has this Id.
            // Because linha.Id equals id, the lookup in effect only checks that the report exists.
            var linha = ConfiguracaoEcf.RelatoriosGerenciais.First(x => x.Id == id);
            string indice = linha.Id.ToString(CultureInfo.InvariantCulture);

            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Abrir_Relatorio_Gerencial(indice);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);

            return retorno;
        }

        public override IEcfRetorno<bool> ImprimirLinhaRelatorioGerencialPorSequencia(int sequencia)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // The sequence number is matched against Id, just as in
            // ImprimirLinhaRelatorioGerencial, so both methods send the same index for the same
            // number.
            var linha = ConfiguracaoEcf.RelatoriosGerenciais.First(x => x.Id == sequencia);
            string indice = linha.Id.ToString(CultureInfo.InvariantCulture);
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Abrir_Relatorio_Gerencial(indice);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }

        public override IEcfRetorno<bool> ImprimirLinhaRelatorioGerencialPorSequencia(int sequencia, decimal? valor)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // Each configured Indice is converted with HelperString.ToInt before comparing. First
            // throws when no receipt matches.
            var comprovante = ConfiguracaoEcf.ComprovantesNaoFiscais.First(x => HelperString.ToInt(x.Indice) == sequencia);
            // The configured Indice string is sent as stored, not rebuilt from sequencia.
            string indice = comprovante.Indice;
            string valorTexto = valor.HasValue ? valor.Value.ToString("F2").Replace(".", "") : "";
            // This is the same device call as ImprimirTextoNaoFiscal(int, decimal?), but the index
            // comes from the matched receipt.
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Vender_Item(indice, valorTexto, 2);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }

        public override IEcfRetorno<bool> RealizarSangria(decimal valor)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // The value is formatted by FormatarCampoValor(2, 11, false), and then any commas are
            // removed before it is sent.
            string valorTexto = valor.FormatarCampoValor(2, 11, false).Replace(",", "");
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Sangria(valorTexto, 2);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }

        public override IEcfRetorno<bool> RealizarFundoTroco(decimal valor)
        {
            var retorno = new EcfRetorno<bool> { Result = true };
            // This uses the same formatting as RealizarSangria, so the change fund and the
            // withdrawal send amounts in the same text shape.
            string valorTexto = valor.FormatarCampoValor(2, 11, false).Replace(",", "");
            int resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Fundo_Troco(valorTexto, 2);
            if (resultado != EpsonDeclaracoes.RETORNO_SUCESSO)
            {
                UtilEcf.AjustarRetorno(retorno, resultado);
            }
            else
                UtilEcf.EcfLog(resultado, MethodBase.GetCurrentMethod().Name);
            return retorno;
        }
    }
}
