using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.BoletoImpressao
{
    /// <summary>
    /// The HTML page of a slip in its plainest form: the payee's and payer's data, the amounts and
    /// dates, the instructions, the typeable line and the bar code drawn as Interleaved 2 of 5 bars
    /// (narrow 1 px, wide 3 px).
    /// </summary>
    public static class BoletoHtml
    {
        private static readonly string[] Padroes = { "nnwwn", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "nwnwn" };
        private static readonly CultureInfo Brasil = new CultureInfo("pt-BR");

        public static string Gerar(Boleto.Boleto boleto)
        {
            string H(string texto) => WebUtility.HtmlEncode(texto ?? string.Empty);
            var sacado = boleto.Sacado;
            var html = new StringBuilder();
            html.Append("<div class=\"boleto\"><table border=\"1\" cellspacing=\"0\" width=\"666\">");
            html.Append($"<tr><td><b>{H(boleto.Banco.ToString())}</b></td><td colspan=\"3\"><b>{H(boleto.LinhaDigitavel)}</b></td></tr>");
            html.Append($"<tr><td colspan=\"3\">Local de pagamento: {H(boleto.LocalPagamento)}</td><td>Vencimento: {boleto.DataVencimento:dd/MM/yyyy}</td></tr>");
            html.Append($"<tr><td colspan=\"3\">Beneficiário: {H(boleto.Cedente.Nome)} - {H(boleto.Cedente.CpfCnpj)}</td><td>Agência/Código: {H(boleto.Cedente.ContaBancaria.Agencia)}/{H(boleto.Cedente.Codigo)}</td></tr>");
            html.Append($"<tr><td>Data do documento: {boleto.DataDocumento:dd/MM/yyyy}</td><td>Nº documento: {H(boleto.NumeroDocumento)}</td><td>Carteira: {H(boleto.Carteira)}</td><td>Nosso número: {H(boleto.NossoNumeroFormatado)}</td></tr>");
            html.Append($"<tr><td colspan=\"3\">Instruções:<br />{string.Join("<br />", boleto.Instrucoes.Select(x => H(x.Descricao)).Concat(boleto.OutrasInstrucoes.Select(H)))}</td><td>Valor: {boleto.ValorBoleto.ToString("N2", Brasil)}</td></tr>");
            html.Append($"<tr><td colspan=\"4\">Pagador: {H(sacado.Nome)} - {H(sacado.CpfCnpj)}<br />{H(sacado.Endereco.EnderecoCompleto)} - {H(sacado.Endereco.Bairro)} - {H(sacado.Endereco.Cidade)}/{H(sacado.Endereco.Uf)} - {H(sacado.Endereco.Cep)}</td></tr>");
            html.Append("</table>");
            html.Append(CodigoBarras(boleto.CodigoBarra));
            html.Append("</div>");
            return html.ToString();
        }

        /// <summary>
        /// The bars of an even count of digits in Interleaved 2 of 5: a start of two narrow bars,
        /// each pair of digits with the first drawn in bars and the second in the spaces between
        /// them, and a stop of a wide and a narrow bar.
        /// </summary>
        public static string CodigoBarras(string digitos)
        {
            var sequencia = new StringBuilder("nnnn");
            for (var i = 0; i < digitos.Length; i += 2)
            {
                var barras = Padroes[digitos[i] - '0'];
                var espacos = Padroes[digitos[i + 1] - '0'];
                for (var j = 0; j < 5; j++)
                    sequencia.Append(barras[j]).Append(espacos[j]);
            }

            sequencia.Append("wnn");

            var html = new StringBuilder("<div class=\"codigobarras\" style=\"height:50px\">");
            for (var i = 0; i < sequencia.Length; i++)
            {
                var cor = i % 2 == 0 ? "#000" : "#fff";
                var largura = sequencia[i] == 'w' ? 3 : 1;
                html.Append($"<span style=\"display:inline-block;height:50px;width:{largura}px;background:{cor}\"></span>");
            }

            return html.Append("</div>").ToString();
        }
    }
}
