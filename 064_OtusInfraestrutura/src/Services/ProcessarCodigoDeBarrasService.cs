/*
 * Reads scale labels, which are 13 characters long and start with "2", and splits them into an
 * internal product code and a seven-digit value field. The field offsets depend on the configured
 * number of code digits. The value becomes a quantity in one of two ways: read directly with three
 * decimals, or read as a price and divided by the unit price. In the price case, ValidarQuantidade
 * nudges the result toward the label price. Kits reuse this path with the "UN" unit. All choices
 * come from DadosSistema.ConfiguracaoDto.Saida settings read on each call.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    public static class ProcessarCodigoDeBarrasService
    {
        private const string SiglaUnidadeMedidaKit = "UN";
        private static readonly decimal QuantidadeMaximaKit = 999M;

        public const string MensagemQuantidadeKitDivergente = "Não foi possível determinar a quantidade de kits pela etiqueta. Gere novamente o arquivo para a balança e repita a leitura.";
        public const string MensagemComposicaoKitIndisponivel = "Kit não importado: um dos produtos da composição não está disponível nesta empresa.";

        public static bool EtiquetaDeBalanca(string codigoBarras)
        {
            return CodigoDeBarrasValido(codigoBarras);
        }

        /// <summary>
        /// Example in price mode: a label worth 60.00 with precoKit 20.00 gives 3 and returns true,
        /// while 50.00 gives 2.5 and returns false. A non-positive precoKit or result becomes 1.
        /// </summary>
        public static bool TentarObterQuantidadeDeKit(string codigoBarras, decimal precoKit, out decimal quantidade)
        {
            quantidade = precoKit > 0M
                ? RetornarQuantidadeDoCodigoBarras(codigoBarras, SiglaUnidadeMedidaKit, precoKit)
                : 1M;

            if (quantidade <= 0M)
                quantidade = 1M;

            return quantidade == decimal.Truncate(quantidade) && quantidade <= QuantidadeMaximaKit;
        }

        public static decimal RetornarQuantidadeDoCodigoBarras(string codigoBarras, string siglaUnidadeMedida, decimal precoUnitario)
        {
            decimal quantidade = 1;

            if (!CodigoDeBarrasValido(codigoBarras))
                return quantidade;

            string informacaoDaBarra = null;

            // The pairs (5, 7), (6, 6) and (7, 5) all stop before the last character, and padding
            // keeps the field at seven digits. Example with setting 2: "2123450012509" gives
            // "0001250".
            switch (DadosSistema.ConfiguracaoDto.Saida.DigitosCodigoInformacaoCodigoBarras.Valor)
            {
                case 1:
                    informacaoDaBarra = HelperString.CopiarTexto(codigoBarras, 5, 7);
                    break;
                case 2:
                    informacaoDaBarra = HelperString.CopiarTexto(codigoBarras, 6, 6).PadLeft(7, '0');
                    break;
                case 3:
                    informacaoDaBarra = HelperString.CopiarTexto(codigoBarras, 7, 5).PadLeft(7, '0');
                    break;
            }

            // For kit units, a label holding a price takes the price path, and a quantity label is
            // read by HelperString.ToDecimal instead.
            if (siglaUnidadeMedida == SiglaUnidadeMedidaKit || siglaUnidadeMedida == "KU")
            {
                if (DadosSistema.ConfiguracaoDto.Saida.InformacaoCodigoBarras.Valor != 1)
                    return RetornarQuantidadeInformada(informacaoDaBarra, precoUnitario);

                return HelperString.ToDecimal(informacaoDaBarra, 2, 0);
            }

            return RetornarQuantidadeInformada(informacaoDaBarra, precoUnitario);
        }

        private static decimal RetornarQuantidadeInformada(string informacaoDaBarra, decimal precoUnitario)
        {
            decimal precoCodigoBarras;
            decimal quantidadeCodigoBarras;

            switch (DadosSistema.ConfiguracaoDto.Saida.InformacaoCodigoBarras.Valor)
            {
                case 1:
                    // Here "0001250" becomes "0001,250", which is 1.25. Convert.ToDecimal uses the
                    // current culture, so a comma decimal separator is assumed.
                    quantidadeCodigoBarras = Convert.ToDecimal(informacaoDaBarra.Substring(0, 4) + "," + informacaoDaBarra.Substring(4, 3));
                    break;
                case 3:
                    precoCodigoBarras = HelperDecimal.ArredondarParaDuasCasasDecimais(Convert.ToDecimal(informacaoDaBarra.Substring(0, 4) + "," + informacaoDaBarra.Substring(4, 3)));
                    quantidadeCodigoBarras = decimal.Truncate(1000M * (precoCodigoBarras / precoUnitario)) / 1000M;
                    quantidadeCodigoBarras = ValidarQuantidade(precoCodigoBarras, precoUnitario, quantidadeCodigoBarras);
                    break;
                default:
                    // Here "0001250" is the price 12.50. With a unit price of 25.00, the quantity
                    // truncated to three decimals is 0.5. A zero unit price throws
                    // DivideByZeroException.
                    precoCodigoBarras = Convert.ToDecimal(informacaoDaBarra.Substring(0, 5) + "," + informacaoDaBarra.Substring(5, 2));
                    quantidadeCodigoBarras = decimal.Truncate(1000M * (precoCodigoBarras / precoUnitario)) / 1000M;
                    quantidadeCodigoBarras = ValidarQuantidade(precoCodigoBarras, precoUnitario, quantidadeCodigoBarras);
                    break;
            }

            return quantidadeCodigoBarras;
        }

        private static decimal ValidarQuantidade(decimal precoCodigoBarras, decimal precoUnitario, decimal quantidadeCodigoBarras)
        {
            decimal quantidade = quantidadeCodigoBarras;

            // Example: price 10.00 and unit price 3.00 give 3.333, which is worth only 9.99.
            // Stepping by 0.0001 reaches 3.3334, worth 10.00. That value is then truncated to
            // three decimals under PAF-ECF, or passed to TruncarValor with 4 otherwise.
            if (precoCodigoBarras > decimal.Truncate(100M * quantidadeCodigoBarras * precoUnitario) / 100M)
            {
                while (true)
                {
                    decimal valorItem = decimal.Truncate(100M * quantidade * precoUnitario) / 100M;
                    if (valorItem >= precoCodigoBarras)
                    {
                        // If the first step that reaches the price overshoots it by more than a
                        // cent, the original quantity is returned.
                        if (valorItem > decimal.Truncate((precoCodigoBarras + 0.01M) * 100M) / 100M)
                            quantidade = quantidadeCodigoBarras;
                        else
                            quantidade = DadosSistema.IsPafEcf ? decimal.Truncate(1000M * quantidade) / 1000M : HelperDecimal.TruncarValor(quantidade, 4);

                        break;
                    }
                    quantidade += 0.0001M;
                }
            }

            return quantidade;
        }

        private static bool CodigoDeBarrasValido(string codigoDeBarras)
        {
            return HelperObject.IsNotNull(codigoDeBarras) && codigoDeBarras.Length == 13 && HelperString.CopiarTexto(codigoDeBarras, 0, 1) == "2";
        }

        public static string RetornarCodigoInternoDoCodigoBarras(string codigoBarras)
        {
            int cod;
            // The code is four, five or six digits after the leading "2", for setting 1, setting 2
            // or any other value. Parsing to int drops leading zeros, so "0123" gives "123". Input
            // that is not a label returns null.
            switch (DadosSistema.ConfiguracaoDto.Saida.DigitosCodigoInformacaoCodigoBarras.Valor)
            {
                case 1:
                    if (CodigoDeBarrasValido(codigoBarras))
                    {
                        cod = HelperString.ToInt(HelperString.CopiarTexto(codigoBarras, 1, 4));
                        return cod.ToString(CultureInfo.InvariantCulture);
                    }
                    return null;
                case 2:
                    if (CodigoDeBarrasValido(codigoBarras))
                    {
                        cod = HelperString.ToInt(HelperString.CopiarTexto(codigoBarras, 1, 5));
                        return cod.ToString(CultureInfo.InvariantCulture);
                    }
                    return null;
                default:
                    if (CodigoDeBarrasValido(codigoBarras))
                    {
                        cod = HelperString.ToInt(HelperString.CopiarTexto(codigoBarras, 1, 6));
                        return cod.ToString(CultureInfo.InvariantCulture);
                    }
                    return null;
            }
        }
    }
}
