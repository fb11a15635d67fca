/*
 * Turns a Portal Drogaria response file into typed properties and a list of items. The constructor
 * calls Limpar, which sets every property to an empty, zero or minimum default and creates an
 * empty Itens list. Assign copies the given file and then runs ConteudoToProperty. That method
 * makes three passes: header fields by identification, then a filter for item-field lines, then
 * item building. In the last pass an item is closed on each 919 line.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class EnvioRecuperacaoPreAutorizacaoResp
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

        public string Moeda { get; set; }

        public string ParametroTelaComplementar { get; set; }

        public int Continuacao { get; set; }

        public int ItensElegibilidade { get; set; }

        public IList<Item> Itens { get; set; }

        /// <summary>
        /// Limpar recreates Conteudo and Itens, so Itens is never null when items are added.
        /// </summary>
        public EnvioRecuperacaoPreAutorizacaoResp()
        {
            Conteudo = new PortalDrogariaArquivo();
            Limpar();
        }

        public void Assign(PortalDrogariaArquivo arquivo)
        {
            // A new PortalDrogariaArquivo is built from the source's lines rather than keeping the
            // instance passed in.
            Conteudo = new PortalDrogariaArquivo(arquivo.Conteudo);
            // Properties are not reset here. A field missing from the new file keeps its earlier
            // value, and a second Assign adds to the Itens already present.
            ConteudoToProperty();
        }

        public void ConteudoToProperty()
        {
            // Header pass: the line's Identificacao picks the property. Unknown identifications
            // are ignored, and if an identification repeats, the last line wins.
            foreach (string linha in Conteudo.Conteudo)
            {
                var linhaObj = Conteudo.Linha(linha);
                switch (linhaObj.Identificacao)
                {
                    case 0:
                        CodigoMensagem = linhaObj.Informacao.AsString;
                        break;
                    case 1:
                        NsuEstabelecimento = linhaObj.Informacao.AsString;
                        break;
                    case 4:
                        Moeda = linhaObj.Informacao.AsString;
                        break;
                    case 9:
                        StatusMensagem = linhaObj.Informacao.AsInteger;
                        break;
                    case 11:
                        CodigoProcesso = linhaObj.Informacao.AsString;
                        break;
                    case 12:
                        NsuAdministradora = linhaObj.Informacao.AsString;
                        break;
                    case 15:
                        // The date and time come from a single field, parsed with the Portal
                        // Drogaria specific conversion.
                        DataHora = linhaObj.Informacao.AsDateTimePortalDrogaria;
                        break;
                    case 30:
                        InstrucoesAtendendente = linhaObj.Informacao.AsString;
                        break;
                    case 40:
                        Operadora = linhaObj.Informacao.AsString;
                        break;
                    case 900:
                        Continuacao = linhaObj.Informacao.AsInteger;
                        break;
                    case 901:
                        ItensElegibilidade = linhaObj.Informacao.AsInteger;
                        break;
                    case 940:
                        CodigoFormatoMensagens = linhaObj.Informacao.AsString;
                        break;
                    case 941:
                        CodigoTerminal = linhaObj.Informacao.AsString;
                        break;
                    case 942:
                        CnpjEstabelecimento = linhaObj.Informacao.AsString;
                        break;
                    case 948:
                        ParametroTelaComplementar = linhaObj.Informacao.AsString;
                        break;
                }
            }

            // Only item-field identifications are kept, in file order, because item grouping
            // depends on that order.
            var linhasItem = new List<string>();

            foreach (string linha in Conteudo.Conteudo)
            {
                if (HelperBool.In(Conteudo.Linha(linha).Identificacao, 902, 906, 905, 910, 911, 912, 909, 919))
                    linhasItem.Add(linha);
            }

            // A fresh builder collects the fields of the item currently being read.
            var item = Item.Criar();

            foreach (string linha in linhasItem)
            {
                var linhaObj = Conteudo.Linha(linha);
                switch (linhaObj.Identificacao)
                {
                    // Fields before the next 919 line belong to the current item. If one repeats,
                    // the builder receives both values in order.
                    case 902:
                        item.ComCodigoProduto(linhaObj.Informacao.AsString);
                        break;
                    case 906:
                        item.ComTipoEmbalagem(linhaObj.Informacao.AsString);
                        break;
                    case 905:
                        item.ComQuantidadeAprovada(linhaObj.Informacao.AsInteger);
                        break;
                    case 910:
                        item.ComPrecoBruto(linhaObj.Informacao.AsDecimal);
                        break;
                    case 911:
                        item.ComPrecoLiquido(linhaObj.Informacao.AsDecimal);
                        break;
                    case 912:
                        item.ComValorAReceberAVista(linhaObj.Informacao.AsDecimal);
                        break;
                    case 909:
                        item.ComDescontoConcedido(linhaObj.Informacao.AsDecimal);
                        break;
                    // A 919 line sets the status, adds the built item and starts a new builder.
                    // For example, the sequence 902, 905, 919, 902, 919 yields two items. Item
                    // lines after the last 919 are dropped.
                    case 919:
                        item.ComStatus(linhaObj.Informacao.AsString);
                        Itens.Add(item.Build());
                        item = Item.Criar();
                        break;
                }
            }
        }

        /// <summary>
        /// Restores the state the constructor sets up: empty strings, zeros, DateTime.MinValue for
        /// DataHora and a new empty item list.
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
            Moeda = string.Empty;
            ParametroTelaComplementar = string.Empty;
            Continuacao = 0;
            ItensElegibilidade = 0;
            Itens = new List<Item>();
        }
    }
}
