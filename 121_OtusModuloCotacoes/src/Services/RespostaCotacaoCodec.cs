/*
 * Turns a supplier's quotation response, pasted as raw JSON or as Base64-encoded UTF-8 JSON, into
 * a RespostaImportada holding the token, supplier name, quotation number and a RespostaCotacaoDto.
 * Interpretar first decodes and deserializes the text. It then checks the type tag, version, token
 * and that proposals exist. Next it recomputes CalcularHash and compares it with the stored hash,
 * and only then maps the fields. CalcularHash joins the fields into one delimited text and hashes
 * it with 32-bit FNV-1a, so the file and this code must build that text the same way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.Cotacoes.Services
{
    /// <summary>
    /// JSON shape of a response file; property names are the JSON keys read by Newtonsoft.Json.
    /// </summary>
    public class ArquivoRespostaCotacao
    {
        public int versao { get; set; }

        public string tipo { get; set; }

        public string token { get; set; }

        public long cotacao { get; set; }

        public string fornecedor { get; set; }

        public int prazoEntregaDias { get; set; }

        public int condicaoPagamentoDias { get; set; }

        public decimal valorFrete { get; set; }

        /// <summary>
        /// Kept as a plain int and cast straight to TipoFreteCotacao in Interpretar.
        /// </summary>
        public int tipoFrete { get; set; }

        public decimal valorOutrosCustos { get; set; }

        public string observacao { get; set; }

        public List<PropostaRespostaCotacao> propostas { get; set; }

        /// <summary>
        /// Eight hex digits from CalcularHash over the other fields, compared case-insensitively.
        /// </summary>
        public string hash { get; set; }
    }

    public class PropostaRespostaCotacao
    {
        /// <summary>
        /// Reference to the quotation item; also the sort key when hashing, so proposal order in
        /// the file does not change the hash.
        /// </summary>
        public string item { get; set; }

        public bool disponivel { get; set; }

        public decimal preco { get; set; }

        public string marca { get; set; }

        public decimal qtdeMinima { get; set; }

        public decimal multiplo { get; set; }

        public int prazoDias { get; set; }

        public string obs { get; set; }
    }

    public class RespostaImportada
    {
        public string Token { get; set; }

        public string NomeFornecedor { get; set; }

        public long NumeroCotacao { get; set; }

        public RespostaCotacaoDto Resposta { get; set; }
    }

    public static class RespostaCotacaoCodec
    {
        /// <summary>
        /// A file whose versao differs from this value, higher or lower, is rejected.
        /// </summary>
        public const int VersaoAtual = 2;
        public const string TipoArquivo = "resposta-cotacao-zenrizo";

        public static RespostaImportada Interpretar(string conteudo)
        {
            if (string.IsNullOrWhiteSpace(conteudo))
            {
                throw new Exception("Nenhum conteúdo de resposta foi informado.");
            }

            var texto = conteudo.Trim();
            // Text starting with a brace is taken as JSON; anything else must be Base64, and
            // FromBase64String's FormatException becomes a user message.
            if (!texto.StartsWith("{"))
            {
                try
                {
                    texto = Encoding.UTF8.GetString(Convert.FromBase64String(texto)).Trim();
                }
                catch (FormatException)
                {
                    throw new Exception("O conteúdo colado não é uma resposta de cotação válida.");
                }
            }

            ArquivoRespostaCotacao arquivo;
            try
            {
                // Any parse error is replaced by one generic message; a JSON literal null yields a
                // null object, caught by the next check.
                arquivo = Newtonsoft.Json.JsonConvert.DeserializeObject<ArquivoRespostaCotacao>(texto);
            }
            catch (Exception)
            {
                throw new Exception("O conteúdo informado não é uma resposta de cotação válida.");
            }

            if (arquivo == null || arquivo.tipo != TipoArquivo)
            {
                throw new Exception("O conteúdo informado não é uma resposta de cotação deste sistema.");
            }

            if (arquivo.versao != VersaoAtual)
            {
                throw new Exception(string.Format("A versão do arquivo de resposta ({0}) não é suportada por esta versão do sistema.", arquivo.versao));
            }

            if (string.IsNullOrWhiteSpace(arquivo.token))
            {
                throw new Exception("A resposta não possui o token de acesso do fornecedor.");
            }

            // Besides rejecting empty answers, this guarantees propostas is non-null before
            // CalcularHash enumerates it.
            if (arquivo.propostas == null || !arquivo.propostas.Any())
            {
                throw new Exception("A resposta não possui nenhum item.");
            }

            // A mismatch means some hashed field differs from what was used when the hash was
            // produced.
            if (!string.Equals(CalcularHash(arquivo), arquivo.hash, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("A resposta está corrompida ou foi alterada após ser gerada. Solicite ao fornecedor um novo arquivo.");
            }

            // DataHoraResposta is stamped with the local import time, not read from the file.
            return new RespostaImportada
            {
                Token = arquivo.token,
                NomeFornecedor = arquivo.fornecedor,
                NumeroCotacao = arquivo.cotacao,
                Resposta = new RespostaCotacaoDto
                {
                    DataHoraResposta = DateTime.Now,
                    PrazoEntregaDias = arquivo.prazoEntregaDias,
                    CondicaoPagamentoDias = arquivo.condicaoPagamentoDias,
                    ValorFrete = arquivo.valorFrete,
                    TipoFrete = (TipoFreteCotacao)arquivo.tipoFrete,
                    ValorOutrosCustos = arquivo.valorOutrosCustos,
                    Observacao = arquivo.observacao,
                    Propostas = arquivo.propostas.Select(x => new PropostaItemDto
                    {
                        ItemCotacaoReferencia = x.item,
                        Disponivel = x.disponivel,
                        PrecoUnitario = x.preco,
                        MarcaOfertada = x.marca,
                        QuantidadeMinima = x.qtdeMinima,
                        MultiploVenda = x.multiplo,
                        PrazoEntregaDias = x.prazoDias,
                        Observacao = x.obs
                    }).ToList()
                }
            };
        }

        /// <summary>
        /// Builds the hashed text. With token "abc", prazo 10, condição 30, frete 12.5, tipo 1,
        /// outros 0 and no observação it starts "abc|10|30|12.5000|1|0.0000|", then each proposal
        /// adds "|item;1;9.9000;marca;1.0000;1.0000;5;obs". Null strings add nothing.
        /// </summary>
        public static string CalcularHash(ArquivoRespostaCotacao arquivo)
        {
            var sb = new StringBuilder();
            sb.Append(arquivo.token).Append('|')
              .Append(arquivo.prazoEntregaDias).Append('|')
              .Append(arquivo.condicaoPagamentoDias).Append('|')
              .Append(FormatarDecimal(arquivo.valorFrete)).Append('|')
              .Append(arquivo.tipoFrete).Append('|')
              .Append(FormatarDecimal(arquivo.valorOutrosCustos)).Append('|')
              .Append(arquivo.observacao ?? string.Empty);

            // Ordinal ordering gives the same sequence on every culture.
            foreach (var proposta in arquivo.propostas.OrderBy(x => x.item, StringComparer.Ordinal))
            {
                sb.Append('|')
                  .Append(proposta.item).Append(';')
                  .Append(proposta.disponivel ? "1" : "0").Append(';')
                  .Append(FormatarDecimal(proposta.preco)).Append(';')
                  .Append(proposta.marca ?? string.Empty).Append(';')
                  .Append(FormatarDecimal(proposta.qtdeMinima)).Append(';')
                  .Append(FormatarDecimal(proposta.multiplo)).Append(';')
                  .Append(proposta.prazoDias).Append(';')
                  .Append(proposta.obs ?? string.Empty);
            }

            return CalcularFnv1a32(sb.ToString());
        }

        public static string CalcularFnv1a32(string texto)
        {
            // Standard FNV-1a 32-bit offset basis and prime.
            const uint offset = 2166136261;
            const uint prime = 16777619;

            var hash = offset;
            foreach (var b in Encoding.UTF8.GetBytes(texto))
            {
                // XOR each UTF-8 byte in, then multiply; unchecked lets the product wrap modulo
                // 2^32.
                hash = unchecked((hash ^ b) * prime);
            }

            // "x8" always gives eight lowercase, zero-padded digits; an empty input returns the
            // offset itself, "811c9dc5".
            return hash.ToString("x8");
        }

        private static string FormatarDecimal(decimal valor)
        {
            // Fixed four decimals with a dot separator regardless of machine culture, e.g. 12.5
            // gives "12.5000". Values with more decimals are rounded, so digits past the fourth do
            // not change the hash.
            return valor.ToString("0.0000", CultureInfo.InvariantCulture);
        }
    }
}
