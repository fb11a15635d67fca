/*
 * Parses a transaction-payment response held as "key = value" lines into typed properties and a
 * list of Item objects. Assign copies the lines and calls ConteudoToProperty. That method makes
 * one pass over all lines to fill header fields by identifier, then a second pass over the product
 * identifiers to group them into items, each closed by a status line. Item doubles as a fluent
 * builder: Criar starts one, the Com methods set fields, and Build copies the result into a new
 * Item. Parsing appends to Comprovante and Itens, so Limpar must run between responses.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class EnvioTransacaoPagamentoResp
    {
        public PortalDrogariaArquivo Conteudo { get; set; }
        public string CodigoMensagem { get; set; }
        public string CodigoProcesso { get; set; }
        public string NsuEstabelecimento { get; set; }
        public string Operadora { get; set; }
        public string NsuAdministradora { get; set; }
        public string CodigoFormatoMensagens { get; set; }
        public string CnpjEstabelecimento { get; set; }
        public string CodigoTerminal { get; set; }
        public DateTime DataHora { get; set; }
        public string InstrucoesAtendendente { get; set; }
        public int StatusMensagem { get; set; }
        /// <summary>
        /// The default list is replaced by Limpar, which the constructor calls. Parsing appends to
        /// this list, so its lines accumulate across parses unless Limpar runs in between.
        /// </summary>
        public IList<string> Comprovante { get; protected set; } = new List<string>();
        public decimal ValorTotalLiquido { get; set; }
        public decimal ValorTotalAReceberAVista { get; set; }
        public string Lote { get; set; }
        public string CodigoAutorizacao { get; set; }
        public int Continuacao { get; set; }
        public int ItensElegibilidade { get; set; }
        public IList<Item> Itens { get; set; }
        public int QuantidadeLinhas { get; set; }

        public EnvioTransacaoPagamentoResp()
        {
            Conteudo = new PortalDrogariaArquivo();
            Limpar();
        }

        /// <summary>
        /// Copies the source lines into a new PortalDrogariaArquivo, so later changes to the source
        /// list do not affect this response. Earlier parsed values are not cleared first.
        /// </summary>
        public void Assign(PortalDrogariaArquivo arquivo)
        {
            Conteudo = new PortalDrogariaArquivo(arquivo.Conteudo);
            ConteudoToProperty();
        }

        public void ConteudoToProperty()
        {
            foreach (var informacao in Conteudo.Conteudo)
            {
                // Re-finds the line by equality and parses it. Only the identifier is switched on,
                // so a field lands on the same property whatever its sequence.
                var linha = Conteudo.Linha(informacao);
                switch (linha.Identificacao)
                {
                    case 0: CodigoMensagem = linha.Informacao.AsString; break;
                    case 1: NsuEstabelecimento = linha.Informacao.AsString; break;
                    case 9: StatusMensagem = linha.Informacao.AsInteger; break;
                    case 11: CodigoProcesso = linha.Informacao.AsString; break;
                    case 12: NsuAdministradora = linha.Informacao.AsString; break;
                    case 13: CodigoAutorizacao = linha.Informacao.AsString; break;
                    case 14: Lote = linha.Informacao.AsString; break;
                    case 15: DataHora = linha.Informacao.AsDateTimePortalDrogaria; break;
                    case 30: InstrucoesAtendendente = linha.Informacao.AsString; break;
                    case 40: Operadora = linha.Informacao.AsString; break;
                    case 900: Continuacao = linha.Informacao.AsInteger; break;
                    case 901: ItensElegibilidade = linha.Informacao.AsInteger; break;
                    case 921: ValorTotalLiquido = linha.Informacao.AsDecimal; break;
                    case 922: ValorTotalAReceberAVista = linha.Informacao.AsDecimal; break;
                    case 940: CodigoFormatoMensagens = linha.Informacao.AsString; break;
                    case 941: CodigoTerminal = linha.Informacao.AsString; break;
                    case 942: CnpjEstabelecimento = linha.Informacao.AsString; break;
                    // Field 29 can occur many times, and each occurrence is appended in order. A
                    // repeated scalar field, by contrast, keeps only the value of its last line.
                    case 29: Comprovante.Add(linha.Informacao.AsString); break;
                }
            }

            // Collects only the product field lines, keeping their original order, because the
            // grouping below depends on that order.
            var conteudo = new List<string>();
            foreach (var item in Conteudo.Conteudo)
            {
                if (HelperBool.In(Conteudo.Linha(item).Identificacao, 902, 906, 905, 910, 911, 912, 909, 919))
                {
                    conteudo.Add(item);
                }
            }

            var produto = Item.Criar();
            foreach (var item in conteudo)
            {
                var linha = Conteudo.Linha(item);
                switch (linha.Identificacao)
                {
                    case 902: produto.ComCodigoProduto(linha.Informacao.AsString); break;
                    case 906: produto.ComTipoEmbalagem(linha.Informacao.AsString); break;
                    case 905: produto.ComQuantidadeAprovada(linha.Informacao.AsInteger); break;
                    case 910: produto.ComPrecoBruto(linha.Informacao.AsDecimal); break;
                    case 911: produto.ComPrecoLiquido(linha.Informacao.AsDecimal); break;
                    case 912: produto.ComValorAReceberAVista(linha.Informacao.AsDecimal); break;
                    case 909: produto.ComDescontoConcedido(linha.Informacao.AsDecimal); break;
                    case 919: produto.ComStatus(linha.Informacao.AsString); Itens.Add(produto.Build()); produto = Item.Criar(); break;
                }
            }
        }

        /// <summary>
        /// Resets the parsed values and gives Conteudo, Itens and Comprovante fresh instances, so
        /// nothing from an earlier parse carries over.
        /// </summary>
        public void Limpar()
        {
            Conteudo = new PortalDrogariaArquivo();
            CodigoMensagem = string.Empty;
            CodigoProcesso = string.Empty;
            NsuEstabelecimento = string.Empty;
            Operadora = string.Empty;
            NsuAdministradora = string.Empty;
            CodigoFormatoMensagens = string.Empty;
            CnpjEstabelecimento = string.Empty;
            CodigoTerminal = string.Empty;
            DataHora = DateTime.MinValue;
            InstrucoesAtendendente = string.Empty;
            StatusMensagem = 0;
            ValorTotalLiquido = decimal.Zero;
            ValorTotalAReceberAVista = decimal.Zero;
            Lote = string.Empty;
            CodigoAutorizacao = string.Empty;
            Continuacao = 0;
            ItensElegibilidade = 0;
            Itens = new List<Item>();
            Comprovante = new List<string>();
        }
    }

    /// <summary>
    /// Parsed product entry. An instance made with the parameterless constructor also serves as a
    /// mutable builder.
    /// </summary>
    public class Item
    {
        public Item()
        {
        }

        public Item(string codigoProduto, string tipoEmbalagem, int quantidadeAprovada, decimal precoBruto, decimal precoLiquido, decimal valorAReceberAVista, decimal descontoConcedido, StatusProduto status)
        {
            CodigoProduto = codigoProduto;
            TipoEmbalagem = tipoEmbalagem;
            QuantidadeAprovada = quantidadeAprovada;
            PrecoBruto = precoBruto;
            PrecoLiquido = precoLiquido;
            ValorAReceberAVista = valorAReceberAVista;
            DescontoConcedido = descontoConcedido;
            Status = status;
        }

        public string CodigoProduto { get; set; }
        public string TipoEmbalagem { get; set; }
        public int QuantidadeAprovada { get; set; }
        public decimal PrecoBruto { get; set; }
        public decimal PrecoLiquido { get; set; }
        public decimal ValorAReceberAVista { get; set; }
        public decimal DescontoConcedido { get; set; }
        public StatusProduto Status { get; set; }

        public static Item Criar()
        {
            return new Item();
        }

        public Item ComCodigoProduto(string codigoProduto)
        {
            CodigoProduto = codigoProduto;
            return this;
        }

        public Item ComTipoEmbalagem(string tipoEmbalagem)
        {
            TipoEmbalagem = tipoEmbalagem;
            return this;
        }

        public Item ComQuantidadeAprovada(int quantidadeAprovada)
        {
            QuantidadeAprovada = quantidadeAprovada;
            return this;
        }

        public Item ComPrecoBruto(decimal precoBruto)
        {
            PrecoBruto = precoBruto;
            return this;
        }

        public Item ComPrecoLiquido(decimal precoLiquido)
        {
            PrecoLiquido = precoLiquido;
            return this;
        }

        public Item ComValorAReceberAVista(decimal valorAReceberAVista)
        {
            ValorAReceberAVista = valorAReceberAVista;
            return this;
        }

        public Item ComDescontoConcedido(decimal descontoConcedido)
        {
            DescontoConcedido = descontoConcedido;
            return this;
        }

        public Item ComStatus(string status)
        {
            // Only a status that HelperString.ToInt turns into 0 maps to StatusProduto value 0.
            // Every other result, including text that is not a number, maps to -1.
            Status = (StatusProduto)(HelperString.ToInt(status) == 0 ? 0 : -1);
            return this;
        }

        /// <summary>
        /// Returns a new Item with the current values, so replacing or changing the builder
        /// afterwards does not alter items already added.
        /// </summary>
        public Item Build()
        {
            return new Item(CodigoProduto, TipoEmbalagem, QuantidadeAprovada, PrecoBruto, PrecoLiquido, ValorAReceberAVista, DescontoConcedido, Status);
        }
    }
}
