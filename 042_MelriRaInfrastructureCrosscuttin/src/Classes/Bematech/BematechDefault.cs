/*
 * Drives a Bematech cheque printer through BemaDP32.dll, keeping its settings in BemaDP32.ini. The
 * constructor copies that ini from the application folder into the first drive-root Windows folder
 * it finds, and every later step reads or writes that copy. ConfigurarPorta stores the port there,
 * IniciarComunicacao reads it back before opening the port, and CarregarBancos builds bank layouts
 * from its Formato section. ImprimirCheque formats the document fields, locks the document,
 * prints, unlocks and then checks the print status. Every native status code goes through
 * TratarRetornoDoComando, which turns the known failure codes into exceptions.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Bematech
{
    public class BematechDefault : ChequeDefault
    {
        /// <summary>
        /// The code looks this name up both in the application base directory and in the Windows
        /// folder.
        /// </summary>
        private const string ArquivoConfiguracaoBematech = "BemaDP32.ini";

        public BematechDefault()
        {
            MoverArquivoDeConfiguracao();
        }

        /// <summary>
        /// Copies the shipped ini over any existing one in the Windows folder (overwrite is true).
        /// Port values saved by ConfigurarPorta are therefore replaced by the shipped values
        /// whenever a new BematechDefault is built. Throws ChequeArquivoNaoExisteException when the
        /// application folder has no ini.
        /// </summary>
        private static void MoverArquivoDeConfiguracao()
        {
            string arquivoConfiguracao = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, ArquivoConfiguracaoBematech);

            if (!System.IO.File.Exists(arquivoConfiguracao))
            {
                throw new ChequeArquivoNaoExisteException(arquivoConfiguracao);
            }

            string arquivoConfiguracaoWindows = Path.Combine(DiretorioWindows(), ArquivoConfiguracaoBematech);

            System.IO.File.Copy(arquivoConfiguracao, arquivoConfiguracaoWindows, true);
        }

        /// <summary>
        /// Returns the first drive root, in GetDrives order, that holds a Windows directory, for
        /// example C:\Windows. Returns null when no drive has one.
        /// </summary>
        private static string DiretorioWindows()
        {
            return DriveInfo.GetDrives()
                .Select(unidade => Path.Combine(unidade.Name, "Windows"))
                .Where(Directory.Exists)
                .FirstOrDefault();
        }

        /// <summary>
        /// Writes the space-cleaned port to the [Sistema] port entry of the Windows-folder ini,
        /// which must already exist. The constructor puts the ini there unless it has been removed
        /// since.
        /// </summary>
        public override void ConfigurarPorta(string porta)
        {
            string diretorioWindows = DiretorioWindows();

            string arquivoConfiguracaoWindows = Path.Combine(diretorioWindows, ArquivoConfiguracaoBematech);

            if (!System.IO.File.Exists(arquivoConfiguracaoWindows))
            {
                throw new ChequeArquivoNaoExisteException(arquivoConfiguracaoWindows);
            }

            using (IniFile ini = new IniFile(arquivoConfiguracaoWindows))
            {
                ini.Write("Sistema", "port", porta.LimparEspacos());
            }

            // Porta keeps the caller's uncleaned string until IniciarComunicacao replaces it with
            // the cleaned value read from the ini.
            Porta = porta;
        }

        /// <summary>
        /// Reloads Porta from the ini first, so the port actually opened is whatever the
        /// Windows-folder ini holds, not any value set earlier on this instance.
        /// </summary>
        public override void IniciarComunicacao()
        {
            CarregarPorta();

            int retorno = BematechDeclaracoes.Bematech_DP_IniciaPorta(Porta);

            TratarRetornoDoComando(retorno);
        }

        private void CarregarPorta()
        {
            string diretorioWindows = DiretorioWindows();

            string arquivoConfiguracaoWindows = Path.Combine(diretorioWindows, ArquivoConfiguracaoBematech);

            if (!System.IO.File.Exists(arquivoConfiguracaoWindows))
            {
                throw new ChequeArquivoNaoExisteException(arquivoConfiguracaoWindows);
            }

            using (IniFile ini = new IniFile(arquivoConfiguracaoWindows))
            {
                Porta = ini.Read("Sistema", "port");
            }
        }

        public override void TerminarComunicacao()
        {
            int retorno = BematechDeclaracoes.Bematech_DP_FechaPorta();

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// The bank code is padded to three digits, so 1 becomes "001" and 1234 stays "1234". The
        /// value goes through FormatarCampoValor with 2, and payee, city and message are
        /// space-cleaned and passed through CopiarTexto with 80, 30 and 25. The date is sent in
        /// FormatoData.Extenso form.
        /// </summary>
        public override void ImprimirCheque(IChequeDocumento cheque)
        {
            string codigoBanco = cheque.CodigoBanco.ToString("000");
            string valor = cheque.Valor.FormatarCampoValor(2);
            string favorecido = cheque.Favorecido.LimparEspacos().CopiarTexto(80);
            string cidade = cheque.Cidade.LimparEspacos().CopiarTexto(30);
            string data = cheque.Data.FormatarData(FormatoData.Extenso);
            string mensagem = cheque.Mensagem.LimparEspacos().CopiarTexto(25);

            // Formatting runs before locking, so a formatting exception never leaves the document
            // locked. If locking returns a failure code, TratarRetornoDoComando throws and nothing
            // is printed.
            TravarDocumento();

            int retorno = BematechDeclaracoes.Bematech_DP_ImprimeCheque(codigoBanco, valor, favorecido, cidade, data, mensagem);

            // Unlocking runs before the print result is checked, so a failed print still releases
            // the document. If unlocking itself throws, the print code is never examined.
            DestravarDocumento();

            TratarRetornoDoComando(retorno);
        }

        private void TravarDocumento()
        {
            int retorno = BematechDeclaracoes.Bematech_DP_TravaDocumento(1);

            TratarRetornoDoComando(retorno);
        }

        private void DestravarDocumento()
        {
            int retorno = BematechDeclaracoes.Bematech_DP_TravaDocumento(0);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Maps BemaDP32 codes: -1 passes, 0 is a communication failure, -2 an invalid parameter
        /// and -3 an unknown bank. Any other value, such as 1, returns without throwing.
        /// </summary>
        public override void TratarRetornoDoComando(int codigoRetorno)
        {
            switch (codigoRetorno)
            {
                case -1:
                    break;
                case 0:
                    throw new ChequeErroComunicacaoException();
                case -2:
                    throw new ChequeParametroInvalidoException();
                case -3:
                    throw new ChequeBancoNaoLocalizadoException();
            }
        }

        /// <summary>
        /// Appends to the caller's list, without clearing it, one ChequeBanco per key of the ini's
        /// Formato section. The key's digits, taken through ApenasNumeros and ToInt, become
        /// CodigoBanco. The value must be a comma-separated list of at least 13 entries.
        /// </summary>
        public override void CarregarBancos(IList<IChequeBanco> bancos)
        {
            string arquivoConfiguracaoWindows = Path.Combine(DiretorioWindows(), ArquivoConfiguracaoBematech);

            if (!System.IO.File.Exists(arquivoConfiguracaoWindows))
            {
                throw new ChequeArquivoNaoExisteException(arquivoConfiguracaoWindows);
            }

            // The pairs are collected while the ini is open and only mapped to ChequeBanco after
            // the ini is disposed.
            var lista = new List<KeyValuePair<int, string>>();

            using (IniFile ini = new IniFile(arquivoConfiguracaoWindows))
            {
                ini.Read("Formato").
                    ForEach(banco => lista.Add(new KeyValuePair<int, string>(banco.ApenasNumeros().ToInt(), ini.Read("Formato", banco))));
            }

            lista.ForEach(banco =>
            {
                string[] valores = banco.Value.Split(',');

                // Entries map by position. Entries 0-4 are the lines of the numeric value, the
                // first and second written-value lines, the payee and the city. Entries 5-12 are
                // the columns of those five, then day, month and year; in "1,5,7,10,13,92,..." the
                // 1 feeds LinhaValorNumerico and the 92 feeds ColunaValorNumerico. Fewer than 13
                // entries throws IndexOutOfRangeException, and the year entry goes through
                // CopiarTexto(3) before ToInt.
                bancos.Add(new ChequeBanco
                {
                    CodigoBanco = banco.Key,
                    LinhaValorNumerico = valores[0].ToInt(),
                    LinhaValorExtensoUm = valores[1].ToInt(),
                    LinhaValorExtensoDois = valores[2].ToInt(),
                    LinhaFavorecido = valores[3].ToInt(),
                    LinhaCidade = valores[4].ToInt(),
                    ColunaValorNumerico = valores[5].ToInt(),
                    ColunaValorExtensoUm = valores[6].ToInt(),
                    ColunaValorExtensoDois = valores[7].ToInt(),
                    ColunaFavorecido = valores[8].ToInt(),
                    ColunaCidade = valores[9].ToInt(),
                    ColunaDia = valores[10].ToInt(),
                    ColunaMes = valores[11].ToInt(),
                    ColunaAno = valores[12].CopiarTexto(3).ToInt()
                });
            });
        }
    }
}
