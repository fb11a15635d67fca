/*
 * Holds a parsed PortalDrogariaArquivo reply to a cancellation request. Assign copies the incoming
 * content, and ConteudoToProperty maps each line's numeric identification onto a typed property.
 * Limpar resets everything to empty values.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class EnvioAnulacaoVendaResp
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

        // structural
        public EnvioAnulacaoVendaResp()
        {
            Conteudo = new PortalDrogariaArquivo();
            Limpar();
        }

        // assign properties
        public void Assign(PortalDrogariaArquivo arquivo)
        {
            // Wraps a new PortalDrogariaArquivo around the given content and then parses it. The
            // properties are not reset first, so a field missing from this reply keeps its value
            // from an earlier Assign unless Limpar runs in between.
            Conteudo = new PortalDrogariaArquivo(arquivo.Conteudo);
            ConteudoToProperty();
        }

        // methods
        public void ConteudoToProperty()
        {
            // Each line is parsed by Conteudo.Linha. Identifications missing from the switch, such
            // as 22 or 23, are skipped. When an identification appears twice, the later line wins.
            foreach (var linhaConteudo in Conteudo.Conteudo)
            {
                var linha = Conteudo.Linha(linhaConteudo);
                switch (linha.Identificacao)
                {
                    case 0:
                        CodigoMensagem = linha.Informacao.AsString;
                        break;
                    case 1:
                        NsuEstabelecimento = linha.Informacao.AsString;
                        break;
                    case 9:
                        // The status is read as an integer through AsInteger. Limpar also leaves 0
                        // here, so 0 alone does not show that a line was read.
                        StatusMensagem = linha.Informacao.AsInteger;
                        break;
                    case 11:
                        CodigoProcesso = linha.Informacao.AsString;
                        break;
                    case 12:
                        NsuAdministradora = linha.Informacao.AsString;
                        break;
                    case 15:
                        // Identification 15 is converted through AsDateTimePortalDrogaria. If the
                        // reply has no such line, the value stays DateTime.MinValue.
                        DataHora = linha.Informacao.AsDateTimePortalDrogaria;
                        break;
                    case 30:
                        InstrucoesAtendendente = linha.Informacao.AsString;
                        break;
                    case 40:
                        Operadora = linha.Informacao.AsString;
                        break;
                    case 940:
                        CodigoFormatoMensagens = linha.Informacao.AsString;
                        break;
                    case 941:
                        CodigoTerminal = linha.Informacao.AsString;
                        break;
                    case 942:
                        CnpjEstabelecimento = linha.Informacao.AsString;
                        break;
                }
            }
        }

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
            // DateTime.MinValue marks that no date has been read.
            DataHora = DateTime.MinValue;
            InstrucoesAtendendente = string.Empty;
            StatusMensagem = 0;
        }
    }
}
