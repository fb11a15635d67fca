/*
 * Parses a CNAB 240 return stream line by line. Each line's width and bank code are checked, then
 * the line is classed by its record type at position 8 and its segment at position 14. Segment T
 * and U pairs are gathered into ListaDetalhes, and a U attaches to the detail opened by the latest
 * T, so T must come before its U. LinhaDeArquivoLida fires for each classed line, carrying the
 * parsed segment, or null for headers and trailers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
    /// <summary>
    /// Reads a bank's return file in the FEBRABAN CNAB 240 layout: each segment T opens a slip's
    /// detail and the segment U after it completes it. A file of another bank, or a line of another
    /// width, is refused.
    /// </summary>
    public class ArquivoRetornoCNAB240 : IArquivoRetorno
    {
        public IBanco Banco { get; private set; }
        public TipoArquivo TipoArquivo => TipoArquivo.CNAB240;
        public List<DetalheRetornoCNAB240> ListaDetalhes { get; } = new List<DetalheRetornoCNAB240>();

        public event EventHandler<LinhaDeArquivoLidaArgs> LinhaDeArquivoLida;

        public void LerArquivoRetorno(IBanco banco, Stream arquivo)
        {
            Banco = banco;
            // Clearing lets one instance read several files without mixing their details.
            ListaDetalhes.Clear();
            // Kept across loop passes so a U line can reach the T read before it.
            DetalheRetornoCNAB240 detalhe = null;

            var leitor = new StreamReader(arquivo);
            string linha;
            while ((linha = leitor.ReadLine()) != null)
            {
                if (linha.Length == 0)
                    continue;
                // Checked before any indexing, so Substring and linha[13] below cannot run past
                // the end of the line.
                if (linha.Length != ArquivoRemessaCNAB240.TamanhoRegistro)
                    throw new Exception($"Linha com {linha.Length} posições no arquivo de retorno CNAB 240.");
                // Compares the codes as numbers, so a line starting with 001 matches code 1; a
                // non-digit prefix makes int.Parse throw.
                if (int.Parse(linha.Substring(0, 3)) != banco.Codigo)
                    throw new Exception($"Arquivo de retorno de outro banco ({linha.Substring(0, 3)}); esperado {banco.Codigo:000}.");

                object lido = null;
                EnumTipodeLinhaLida tipo;
                switch (linha[7])
                {
                    case '0': tipo = EnumTipodeLinhaLida.HeaderDeArquivo; break;
                    case '1': tipo = EnumTipodeLinhaLida.HeaderDeLote; break;
                    case '5': tipo = EnumTipodeLinhaLida.TraillerDeLote; break;
                    case '9': tipo = EnumTipodeLinhaLida.TraillerDeArquivo; break;
                    case '3' when linha[13] == 'T':
                        tipo = EnumTipodeLinhaLida.DetalheSegmentoT;
                        // A T with no U after it leaves SegmentoU null in its detail.
                        detalhe = new DetalheRetornoCNAB240 { SegmentoT = new SegmentoT(linha) };
                        ListaDetalhes.Add(detalhe);
                        lido = detalhe.SegmentoT;
                        break;
                    case '3' when linha[13] == 'U':
                        tipo = EnumTipodeLinhaLida.DetalheSegmentoU;
                        if (detalhe == null)
                            throw new Exception("Segmento U sem o segmento T que o precede.");
                        // A second U after the same T replaces the first.
                        detalhe.SegmentoU = new SegmentoU(linha);
                        lido = detalhe.SegmentoU;
                        break;
                    default:
                        // Other record types and other segments are skipped without raising the
                        // event.
                        continue;
                }

                LinhaDeArquivoLida?.Invoke(this, new LinhaDeArquivoLidaArgs(lido, linha, tipo));
            }
        }
    }
}
