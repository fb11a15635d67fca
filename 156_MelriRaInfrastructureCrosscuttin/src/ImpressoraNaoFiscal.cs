using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Text;
using System;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using RawPrint;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraNaoFiscal
{
    public class ImpressoraNaoFiscal
    {
        /// <summary>
        /// Linhas com este prefixo são impressas em destaque
        /// </summary>
        public const string MarcadorNegrito = "\x0002";

        private readonly ConfiguracaoImpressoraNaoFiscal _configuracaoImpressoraNaoFiscal;

        public ImpressoraNaoFiscal(ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal)
        {
            _configuracaoImpressoraNaoFiscal = configuracaoImpressoraNaoFiscal;
        }

        public void Imprimir(IEnumerable<string> dados)
        {
            TestarImpressoraInstalada();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {

                    writer.Write(Encoding.ASCII.GetBytes("\x1B" + "t" + "\x15"));

                    foreach (var linha in dados)
                    {
                        Encoding encoding = Encoding.GetEncoding(28597);
                        var linhaBinaria = Encoding.Unicode.GetBytes(linha + "\n");
                        byte[] data = Encoding.Convert(Encoding.Unicode, encoding, linhaBinaria);
                        writer.Write(data);
                    }

                    for (int i = 0; i < 5; i++)
                    {
                        writer.Write(Encoding.ASCII.GetBytes(" \n"));
                    }

                    writer.Flush();
                    memoryStream.Position = 0;

                    var printer = new Printer();
                    printer.PrintRawStream(_configuracaoImpressoraNaoFiscal?.Descricao, memoryStream, string.Empty);
                }

                using (MemoryStream memory = new MemoryStream())
                {
                    using (StreamWriter streamWriter = new StreamWriter(memory))
                    {
                        streamWriter.Write(ComandoBeep(quantidade: 4, tempo: 3));
                        streamWriter.Write($"{ComandoCortar}");

                        streamWriter.Flush();
                        memory.Position = 0;

                        var printer = new Printer();
                        printer.PrintRawStream(_configuracaoImpressoraNaoFiscal?.Descricao, memory, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Imprime direto pelo caminho de compartilhamento da impressora (ex.: \\servidor\ELGIN_I9).
        /// As linhas com o prefixo "\x0002" são impressas em destaque.
        /// </summary>
        /// <param name="avancoPapel">Linhas em branco antes do corte.</param>
        /// <param name="fundoPreto">Informa se o destaque usa a inversão de cor ("faixa preta").</param>
        public void Imprimir(IEnumerable<string> dados, string caminhoImpressora, int avancoPapel = 5, bool fundoPreto = false)
        {
            TestarConexaoMaquinaImpressora(caminhoImpressora);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (StreamWriter streamWriter = new StreamWriter(memoryStream))
                {
                    foreach (var dado in dados)
                    {
                        bool ehNegrito = dado.StartsWith(MarcadorNegrito, StringComparison.Ordinal);
                        streamWriter.Write(InicializePrinter);
                        streamWriter.Write(ComandoNegrito);

                        if (ehNegrito && fundoPreto)
                        {
                            streamWriter.Write(ComandoFundoPreto);
                        }

                        streamWriter.WriteLine(TextoLinha(dado, ehNegrito, fundoPreto));
                    }

                    for (int i = 0; i < avancoPapel; i++)
                    {
                        streamWriter.WriteLine(" ");
                    }

                    streamWriter.Write(ComandoBeep(quantidade: 4, tempo: 3));
                    streamWriter.Write($"{ComandoCortar}");

                    streamWriter.Flush();
                    memoryStream.Position = 0;

                    SpoolerImpressora.Enviar(caminhoImpressora, memoryStream);
                }
            }
        }

        /// <summary>
        /// Falha com uma mensagem clara quando a máquina dona do compartilhamento da impressora
        /// não responde na porta de compartilhamento. Caminhos que não são de rede não são testados.
        /// </summary>
        private static void TestarConexaoMaquinaImpressora(string caminhoImpressora)
        {
            if (string.IsNullOrWhiteSpace(caminhoImpressora) || !caminhoImpressora.StartsWith(@"\\"))
            {
                return;
            }

            string maquina = caminhoImpressora.Substring(2).Split('\\')[0];
            if (string.IsNullOrWhiteSpace(maquina))
            {
                return;
            }

            if (!PortaCompartilhamentoAcessivel(maquina))
            {
                throw new Exception(
                    $"Não foi possível conectar à máquina {maquina} da impressora {caminhoImpressora}. " +
                    "Verifique se ela está ligada e acessível na rede.");
            }
        }

        private static bool PortaCompartilhamentoAcessivel(string maquina)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    var tentativa = client.BeginConnect(maquina, 445, null, null);
                    if (!tentativa.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(3)))
                    {
                        return false;
                    }

                    client.EndConnect(tentativa);
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Igual a Imprimir(dados, caminhoImpressora), porém com as linhas em fonte destacada.
        /// </summary>
        /// <param name="avancoPapel">Linhas em branco antes do corte.</param>
        /// <param name="fundoPreto">Informa se o destaque usa a inversão de cor ("faixa preta").</param>
        public void ImprimirComDestaque(IEnumerable<string> dados, string caminhoImpressora, int avancoPapel = 5, bool fundoPreto = false)
        {
            TestarConexaoMaquinaImpressora(caminhoImpressora);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (StreamWriter streamWriter = new StreamWriter(memoryStream))
                {
                    foreach (var dado in dados)
                    {
                        streamWriter.Write(InicializePrinter);

                        bool ehNegrito = dado.StartsWith(MarcadorNegrito, StringComparison.Ordinal);
                        streamWriter.Write(ehNegrito
                            ? $"{ComandoDestacadoNegrito}{(fundoPreto ? ComandoFundoPreto : string.Empty)}"
                            : ComandoDestacado);
                        streamWriter.WriteLine(TextoLinha(dado, ehNegrito, fundoPreto));
                    }

                    for (int i = 0; i < avancoPapel; i++)
                    {
                        streamWriter.WriteLine(" ");
                    }

                    streamWriter.Write(ComandoBeep(quantidade: 4, tempo: 3));
                    streamWriter.Write($"{ComandoCortar}");

                    streamWriter.Flush();
                    memoryStream.Position = 0;

                    SpoolerImpressora.Enviar(caminhoImpressora, memoryStream);
                }
            }
        }

        public void ImprimirSemCorte(IEnumerable<string> dados)
        {
            TestarImpressoraInstalada();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (StreamWriter streamWriter = new StreamWriter(memoryStream))
                {
                    foreach (var dado in dados)
                    {
                        streamWriter.WriteLine(HelperString.RemoverAcentos(dado));
                    }

                    streamWriter.Write(ComandoBeep(quantidade: 4, tempo: 3));

                    streamWriter.Flush();
                    memoryStream.Position = 0;

                    var printer = new Printer();
                    printer.PrintRawStream(_configuracaoImpressoraNaoFiscal?.Descricao, memoryStream, string.Empty);
                }
            }
        }

        private void TestarImpressoraInstalada()
        {
            if (!ImpressoraLocalService.ValidarImpressora(_configuracaoImpressoraNaoFiscal?.Descricao))
                throw new Exception("Impressora inválida");
        }

        public void Imprimir(IRelatorio relatorio, bool cortarPapel = false, bool emitirSom = false)
        {
            TestarImpressoraInstalada();

            XtraReport report = relatorio.Processar();

            report.PrinterName = _configuracaoImpressoraNaoFiscal?.Descricao;
            report.CreateDocument();
            report.Print();

            if (cortarPapel)
            {
                Cortar();
            }
        }

        public void Imprimir(IRelatorio relatorio, string caminhoImpressora)
        {
            // Extrai o nome do compartilhamento do caminho (ex: \\servidor\ELGIN_I9 -> ELGIN_I9)
            var shareName = System.IO.Path.GetFileName(caminhoImpressora);

            // Procura a impressora instalada no Windows com esse nome de compartilhamento
            var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Printer");
            string nomeFinalImpressora = null;

            foreach (System.Management.ManagementBaseObject printer in searcher.Get())
            {
                var shareNameProp = printer["ShareName"]?.ToString();
                if (string.Equals(shareNameProp, shareName, StringComparison.OrdinalIgnoreCase))
                {
                    nomeFinalImpressora = printer["Name"].ToString();
                }
            }

            // Sem impressora correspondente, usa o proprio caminho informado
            if (nomeFinalImpressora == null)
            {
                nomeFinalImpressora = caminhoImpressora;
            }

            XtraReport report = relatorio.Processar();

            report.PrinterName = nomeFinalImpressora;
            report.CreateDocument();
            report.Print();
        }

        public void Imprimir(IReport relatorio, bool cortarPapel = false)
        {
            TestarImpressoraInstalada();

            XtraReport report = relatorio as XtraReport;

            ((XtraReport)relatorio).PrinterName = _configuracaoImpressoraNaoFiscal?.Descricao;
            report.CreateDocument();
            report.Print();

            if (cortarPapel)
            {
                Cortar();
            }
        }

        public void Imprimir(IReport relatorio, string caminho, bool cortarPapel = false)
        {
            // Extrai o nome do compartilhamento do caminho (ex: \\servidor\ELGIN_I9 -> ELGIN_I9)
            var shareName = System.IO.Path.GetFileName(caminho);
            
            // Procura a impressora instalada no Windows com esse nome de compartilhamento
            var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Printer");
            string nomeFinalImpressora = null;

            foreach (System.Management.ManagementBaseObject printer in searcher.Get())
            {
                var shareNameProp = printer["ShareName"]?.ToString();
                if (string.Equals(shareNameProp, shareName, StringComparison.OrdinalIgnoreCase))
                {
                    nomeFinalImpressora = printer["Name"].ToString();
                }
            }

            var xtraReport = relatorio as XtraReport;

            // Se achou a impressora no Win32_Printer, usa o nome dela. Se nao, usa o caminho informado.
            ((XtraReport)relatorio).PrinterName = nomeFinalImpressora ?? caminho;
            xtraReport.CreateDocument(false);
            xtraReport.RollPaper = true;
            xtraReport.Margins.Left = 0;
            xtraReport.Margins.Right = 0;

            using (ReportPrintTool printTool = new ReportPrintTool(xtraReport))
            {
                printTool.PrinterSettings.DefaultPageSettings.Color = false;
                printTool.Print();
            }
        
            if (cortarPapel)
            {
                if (HelperObject.IsNotNull(nomeFinalImpressora))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (StreamWriter streamWriter = new StreamWriter(memoryStream))
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                streamWriter.WriteLine(" ");
                            }

                            streamWriter.Write($"{ComandoCortar}");

                            streamWriter.Flush();
                            memoryStream.Position = 0;

                            var printer = new Printer();
                            printer.PrintRawStream(nomeFinalImpressora ?? caminho, memoryStream, string.Empty);
                        }
                    }
                }
            }
        }

        public void Cortar()
        {
            TestarImpressoraInstalada();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (StreamWriter streamWriter = new StreamWriter(memoryStream))
                {
                    for (int i = 0; i < 5; i++)
                    {
                        streamWriter.WriteLine(" ");
                    }
                
                    streamWriter.Write(ComandoCortar);

                    streamWriter.Flush();
                    memoryStream.Position = 0;

                    var printer = new Printer();
                    printer.PrintRawStream(_configuracaoImpressoraNaoFiscal?.Descricao, memoryStream, string.Empty);
                }
            }
        }

        public void AbrirGaveta()
        {
            TestarImpressoraInstalada();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (StreamWriter streamWriter = new StreamWriter(memoryStream))
                {
                    streamWriter.WriteLine(Gaveta);

                    streamWriter.Flush();
                    memoryStream.Position = 0;

                    var printer = new Printer();
                    printer.PrintRawStream(_configuracaoImpressoraNaoFiscal?.Descricao, memoryStream, string.Empty);
                }
            }
        }

        /*
                Este comando instrui a impressora a cortar o papel, o comando de corte padrão da
                impressora. Quando este processo estiver finalizado a impressora retorna o estado
                para o estado anterior.
                Hexadecimal: 1B 6D
                Códigos ASCII: <ESC>m
        */
        private string ComandoCortar
        {
            get
            {
                string CTR_CUT = Convert.ToString((char)(27));
                CTR_CUT += Convert.ToString((char)(109));

                return CTR_CUT;
            }
        }

        /*
                Este comando faz com que a impressora faça n sons com a duração de t décimos de 
            segundo (0,1s). Não é enviado quando a configuração desativa o comando de som.

                Hexadecimal: 1B 42 n t
                Códigos ASCII: <ESC>B n t

            n 1 – 9 (Quantidade de BEEPS)
            t 1 – 9 (Tempo em décimos de segundo).
         */
        private string ComandoBeep(int quantidade = 2, int tempo = 2)
        {
            if (_configuracaoImpressoraNaoFiscal?.EnviarComandoSom == false)
                return null;

            string CTR_CUT = Convert.ToString((char)(27));
            CTR_CUT += Convert.ToString((char)(66));
            CTR_CUT += ((char)quantidade).ToString();
            CTR_CUT += ((char)tempo).ToString();

            return CTR_CUT;
        }

        /*
            Inicializa a impressora, cancela todas as opções anteriores e volta para o estado padrão.
            Os dados no buffer de recepção e o buffer de impressão são apagados.

            Hexadecimal: 1B 40
            Códigos ASCII: <ESC> @ 
         */
        private string InicializePrinter
        {
            get
            {
                return "\x1B@";
            }
        }

        /*
            Imprime tudo com letras enfatizadas.
            Hexadecimal: 1B 45 n
            n 1 – Ativo; 
            n 0 – Não ativo; 

            Códigos ASCII: <ESC>E n 
         */
        private string ComandoNegrito
        {
            get
            {
                return "\x1B" + "E" + "\x01";
            }
        }

        /*
            Imprime uma linha com letras enfatizadas
            Hexadecimal: 1D 21 n
            n bit – Função 

            0 1 Ligado; 
            0 0 Desligado; 

            Códigos ASCII: <GS> ! n 
         */
        private string ComandoDestacado
        {
            get
            {
                return "\x1d" + "!" + "\x01";
            }
        }

        /*
            Destaque das linhas em negrito: nenhum comando de fonte é enviado.
         */
        private string ComandoDestacadoNegrito
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Remove acentos. Na linha em negrito, retira o marcador e, com fundo preto, acrescenta um
        /// espaco a esquerda e alterna o espaco a direita (retira se houver, acrescenta se nao houver).
        /// </summary>
        private static string TextoLinha(string dado, bool negrito, bool fundoPreto)
        {
            if (!negrito)
            {
                return HelperString.RemoverAcentos(dado);
            }

            var conteudo = dado.Substring(MarcadorNegrito.Length);
            if (!fundoPreto)
            {
                return HelperString.RemoverAcentos(conteudo);
            }

            conteudo = conteudo.EndsWith(" ")
                ? conteudo.Substring(0, conteudo.Length - 1)
                : conteudo + " ";
            return HelperString.RemoverAcentos(" " + conteudo);
        }

        /*
            Hexadecimal: 1D 42 n
            n bit – Função 
            0 1 Ativar (branco no preto); 
            0 0 Desativar (normal); 
         
         */
        private string ComandoFundoPreto
        {
            get
            {
                return "\x1D" + "B" + "\x01";
            }
        }

        /*
            Este comando abre uma gaveta conectada na impressora.
            Hexadecimal: 1B 70 m t1 t2
            Códigos ASCII: <ESC>p m t1 t2

            m  – Pino do conector da gaveta.
            t1 – Tempo ligado.
            t2 – Tempo desligado.

            Todos os valores aceitos são decimais.
         */
        private string Gaveta
        {
            get
            {
                string gaveta = Convert.ToString((char)(27));

                string bytesGaveta = Convert.ToString((char)(112));  // p
                bytesGaveta += Convert.ToString((char)(0)); // Nulo
                bytesGaveta += Convert.ToString((char)(10)); // t1
                bytesGaveta += Convert.ToString((char)(100)); // t2

                return (gaveta + bytesGaveta);
            }
        }
    }
}
