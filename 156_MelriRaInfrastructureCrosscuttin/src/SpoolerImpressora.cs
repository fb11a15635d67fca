/*
 * Sends a raw byte stream to a printer named by its share path and, if the log file exists, writes
 * a diagnosis of that send to the log on a background task. Enviar tags each send with a unique
 * document name and hands the stream to RawPrint's Printer. A send failure is logged and then
 * rethrown. The background diagnosis opens the printer through winspool and reads its
 * PRINTER_INFO_2 status. After a successful send it also polls the job queue for up to about five
 * seconds, looking for the job with that document name, and returns one text block for the log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Function;
using RawPrint;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraNaoFiscal
{
    using File = System.IO.File;
    /// <summary>
    /// Envio em RAW pelo caminho de compartilhamento da impressora, registrando no log, em segundo
    /// plano, o estado da impressora e do trabalho enviado ao spooler.
    /// </summary>
    internal static class SpoolerImpressora
    {
        /// <summary>
        /// The polling loop gives up once the job has stayed queued for at least this many ms; with
        /// the 250 ms interval that is roughly twenty polls.
        /// </summary>
        private const int TempoAcompanhamentoMs = 5000;
        private const int IntervaloConsultaMs = 250;
        /// <summary>
        /// Limits only how many jobs are printed in the dump; the reported queue count still covers
        /// every listed job.
        /// </summary>
        private const int MaximoTrabalhosListados = 10;
        /// <summary>
        /// Win32 ERROR_INSUFFICIENT_BUFFER. The sizing calls with a null buffer are expected to
        /// fail with this code, so it is treated as success for the measuring step.
        /// </summary>
        private const int ErroBufferInsuficiente = 122;

        /// <summary>
        /// The handle returned here is closed by ClosePrinter in Diagnosticar's finally block.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinterW(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// Called twice: first with a null buffer to learn the size, then to fill a buffer of that
        /// size.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetPrinterW(IntPtr hPrinter, int level, IntPtr pPrinter, int cbBuf, out int pcbNeeded);

        /// <summary>
        /// Follows the same measure-then-fill pattern as GetPrinterW.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool EnumJobsW(IntPtr hPrinter, int firstJob, int noJobs, int level, IntPtr pJob,
            int cbBuf, out int pcbNeeded, out int pcReturned);

        /// <summary>
        /// Callers get back either a normal return or the original send exception. The diagnosis
        /// runs on its own task, so it never delays or throws into the caller.
        /// </summary>
        public static void Enviar(string impressora, Stream stream)
        {
            // Um documento diferente por envio: assim o trabalho deste envio eh localizado na fila
            // pelo nome do documento (ver AcompanharTrabalho).
            var documento = $"ZenriZo {Guid.NewGuid():N}";

            try
            {
                new Printer().PrintRawStream(impressora, stream, documento);
            }
            catch (Exception excecao)
            {
                // No job is tracked after a failed send, so only the printer state is described.
                RegistrarEmSegundoPlano(impressora, documento, $"falha no envio: {excecao.Message}", acompanharTrabalho: false);
                throw;
            }

            RegistrarEmSegundoPlano(impressora, documento, "enviado ao spooler", acompanharTrabalho: true);
        }

        // O diagnostico so eh feito quando o arquivo de log existe, e roda em segundo plano
        // para nao atrasar quem imprime.
        private static void RegistrarEmSegundoPlano(string impressora, string documento, string resultado,
            bool acompanharTrabalho)
        {
            // The log existence check runs on the caller's thread. If the file is missing, no task
            // is started and no winspool calls are made.
            var log = new GerarLog();
            if (!File.Exists(log.ArquivoLog))
            {
                return;
            }

            // LongRunning because the diagnosis may sleep in a loop for about five seconds, which
            // suggests a dedicated thread rather than a pool thread.
            Task.Factory.StartNew(() => log.GravarLog(Diagnosticar(impressora, documento, resultado,
                acompanharTrabalho)), TaskCreationOptions.LongRunning);
        }

        // O job a ser procurado eh o do proprio envio corrente, identificado pelo nome do documento.
        private static string Diagnosticar(string impressora, string documento, string resultado, bool acompanharTrabalho)
        {
            // The header line comes first; each section is appended on its own indented line.
            var diagnostico = new StringBuilder($"Spooler {impressora} [{documento}]: {resultado}");

            try
            {
                // SetLastError = true on the import lets UltimoErro read the reason for this
                // failure.
                if (!OpenPrinterW(impressora, out IntPtr handle, IntPtr.Zero))
                {
                    return diagnostico.Append($"{Environment.NewLine}  OpenPrinter falhou: {UltimoErro()}").ToString();
                }

                try
                {
                    diagnostico.Append($"{Environment.NewLine}  Impressora: {DescreverImpressora(handle)}");

                    if (acompanharTrabalho)
                    {
                        diagnostico.Append($"{Environment.NewLine}  Trabalho: {AcompanharTrabalho(handle, documento)}");
                    }
                }
                finally
                {
                    // The handle is closed even when ListarTrabalhos throws a Win32Exception. That
                    // exception then reaches the outer catch and becomes part of the text.
                    ClosePrinter(handle);
                }
            }
            catch (Exception excecao)
            {
                diagnostico.Append($"{Environment.NewLine}  Erro no diagnóstico: {excecao.Message}");
            }

            return diagnostico.ToString();
        }

        private static string DescreverImpressora(IntPtr handle)
        {
            // With size 0 the call reports the needed byte count in tamanho. Any error other than
            // 122 means the printer cannot be read.
            if (!GetPrinterW(handle, 2, IntPtr.Zero, 0, out int tamanho)
                && Marshal.GetLastWin32Error() != ErroBufferInsuficiente)
            {
                return $"GetPrinter falhou: {UltimoErro()}";
            }

            var buffer = Marshal.AllocHGlobal(tamanho);
            try
            {
                if (!GetPrinterW(handle, 2, buffer, tamanho, out tamanho))
                {
                    return $"GetPrinter falhou: {UltimoErro()}";
                }

                // PtrToStructure copies the string fields into managed strings, so freeing the
                // buffer afterwards leaves info usable.
                var info = (PRINTER_INFO_2)Marshal.PtrToStructure(buffer, typeof(PRINTER_INFO_2));
                return $"status={Descrever(info.Status, StatusImpressora)}, " +
                       $"atributos={Descrever(info.Attributes, AtributosImpressora)}, " +
                       $"trabalhos na fila={info.cJobs}, porta={info.pPortName}, driver={info.pDriverName}";
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Example: the job is present at 0 ms and 250 ms and gone at 500 ms, which gives "saiu da
        /// fila em ~500 ms". If the job is absent on the very first poll, vistoNaFila is still
        /// false and the job is reported as not found.
        /// </summary>
        private static string AcompanharTrabalho(IntPtr handle, string documento)
        {
            var cronometro = Stopwatch.StartNew();
            bool vistoNaFila = false;

            while (true)
            {
                var trabalhos = ListarTrabalhos(handle);
                // Exact match on the document name, which the Guid makes unique per Enviar call.
                var trabalho = trabalhos.FirstOrDefault(t => t.pDocument == documento);

                if (trabalho == null)
                {
                    return vistoNaFila
                        ? $"saiu da fila em {cronometro.ElapsedMilliseconds} ms"
                        : $"não encontrado entre os {trabalhos.Count} trabalhos listados ({cronometro.ElapsedMilliseconds} ms)";
                }

                vistoNaFila = true;

                // The timeout is checked only while the job is still listed, so the loop ends
                // either when the job leaves or when 5000 ms have passed with it present.
                if (cronometro.ElapsedMilliseconds >= TempoAcompanhamentoMs)
                {
                    var fila = string.Concat(trabalhos.Take(MaximoTrabalhosListados)
                        .Select(t => $"{Environment.NewLine}    {DescreverTrabalho(t)}"));
                    return $"continua na fila após {cronometro.ElapsedMilliseconds} ms: {DescreverTrabalho(trabalho)}" +
                           $"{Environment.NewLine}  Fila ({trabalhos.Count} trabalhos):" + fila;
                }

                // Sleeps only on the background thread.
                Thread.Sleep(IntervaloConsultaMs);
            }
        }

        private static List<JOB_INFO_1> ListarTrabalhos(IntPtr handle)
        {
            var trabalhos = new List<JOB_INFO_1>();

            // Sizing call: level 1, starting at job 0, for up to 999 jobs.
            if (!EnumJobsW(handle, 0, 999, 1, IntPtr.Zero, 0, out int tamanho, out int _)
                && Marshal.GetLastWin32Error() != ErroBufferInsuficiente)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // An empty queue needs no bytes; the empty list then reads as "not found" or "left the
            // queue" in AcompanharTrabalho.
            if (tamanho <= 0)
            {
                return trabalhos;
            }

            // A fila pode crescer entre a medicao e a chamada que realmente preenche o buffer, e por
            // isso podem voltar mais itens do que os previstos na medicao: margem em vez de buffer exato.
            tamanho += 4096;
            var buffer = Marshal.AllocHGlobal(tamanho);
            try
            {
                // On success tamanho becomes the bytes used, and quantidade is the number of
                // records actually written.
                if (!EnumJobsW(handle, 0, 999, 1, buffer, tamanho, out tamanho, out int quantidade))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                // The fixed-size records sit back to back at the start of the buffer, so record i
                // starts at buffer + i × the marshaled record size.
                int tamanhoRegistro = Marshal.SizeOf(typeof(JOB_INFO_1));
                for (int i = 0; i < quantidade; i++)
                {
                    trabalhos.Add((JOB_INFO_1)Marshal.PtrToStructure(buffer + (i * tamanhoRegistro), typeof(JOB_INFO_1)));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            return trabalhos;
        }

        private static string DescreverTrabalho(JOB_INFO_1 trabalho)
        {
            // Shown only when the spooler supplies status text for the job.
            var erro = string.IsNullOrEmpty(trabalho.pStatus) ? string.Empty : $" ({trabalho.pStatus})";
            return $"#{trabalho.JobId} '{trabalho.pDocument}' de {trabalho.pMachineName}/{trabalho.pUserName} " +
                   $"em {DataEnvio(trabalho.Submitted)}, status={Descrever(trabalho.Status, StatusTrabalho)}{erro}";
        }

        private static string DataEnvio(SYSTEMTIME data)
        {
            // A zero year means no submission time is set; building a DateTime from it would
            // throw.
            if (data.wYear == 0)
            {
                return "?";
            }

            // The spooler reports the submission time in UTC, so it is converted to local time and
            // shown as day/month and time.
            var momento = new DateTime(data.wYear, data.wMonth, data.wDay, data.wHour, data.wMinute, data.wSecond,
                DateTimeKind.Utc);
            return momento.ToLocalTime().ToString("dd/MM HH:mm:ss");
        }

        /// <summary>
        /// Example: 0x00000480 with StatusImpressora gives "PRINTING|OFFLINE (0x00000480)", with
        /// names in the dictionary's enumeration order. Zero gives "nenhum (0x00000000)". Bits
        /// missing from the table appear only in the hex value.
        /// </summary>
        private static string Descrever(uint valor, Dictionary<uint, string> nomes)
        {
            var ativos = nomes.Where(n => (valor & n.Key) != 0).Select(n => n.Value).ToList();
            return $"{(ativos.Any() ? string.Join("|", ativos) : "nenhum")} (0x{valor:X8})";
        }

        private static string UltimoErro()
        {
            // Must run right after the failed P/Invoke, before any other call can overwrite the
            // thread's last Win32 error.
            return new Win32Exception(Marshal.GetLastWin32Error()).Message;
        }

        /// <summary>
        /// Bit names for PRINTER_INFO_2.Status (the PRINTER_STATUS_* flags); several may be set at
        /// once.
        /// </summary>
        private static readonly Dictionary<uint, string> StatusImpressora = new Dictionary<uint, string>
        {
            {0x00000001, "PAUSED"},
            {0x00000002, "ERROR"},
            {0x00000004, "PENDING_DELETION"},
            {0x00000008, "PAPER_JAM"},
            {0x00000010, "PAPER_OUT"},
            {0x00000020, "MANUAL_FEED"},
            {0x00000040, "PAPER_PROBLEM"},
            {0x00000080, "OFFLINE"},
            {0x00000100, "IO_ACTIVE"},
            {0x00000200, "BUSY"},
            {0x00000400, "PRINTING"},
            {0x00000800, "OUTPUT_BIN_FULL"},
            {0x00001000, "NOT_AVAILABLE"},
            {0x00002000, "WAITING"},
            {0x00004000, "PROCESSING"},
            {0x00008000, "INITIALIZING"},
            {0x00010000, "WARMING_UP"},
            {0x00020000, "TONER_LOW"},
            {0x00040000, "NO_TONER"},
            {0x00080000, "PAGE_PUNT"},
            {0x00100000, "USER_INTERVENTION"},
            {0x00200000, "OUT_OF_MEMORY"},
            {0x00400000, "DOOR_OPEN"},
            {0x00800000, "SERVER_UNKNOWN"},
            {0x01000000, "POWER_SAVE"},
            {0x02000000, "SERVER_OFFLINE"},
            {0x04000000, "DRIVER_UPDATE_NEEDED"}
        };

        /// <summary>
        /// A subset of the PRINTER_ATTRIBUTE_* flags. Unlisted attribute bits show up only in the
        /// hex part.
        /// </summary>
        private static readonly Dictionary<uint, string> AtributosImpressora = new Dictionary<uint, string>
        {
            {0x00000001, "QUEUED"},
            {0x00000002, "DIRECT"},
            {0x00000008, "SHARED"},
            {0x00000010, "NETWORK"},
            {0x00000040, "LOCAL"},
            {0x00000400, "WORK_OFFLINE"},
            {0x00000800, "ENABLE_BIDI"}
        };

        /// <summary>
        /// Bit names for JOB_INFO_1.Status (the JOB_STATUS_* flags).
        /// </summary>
        private static readonly Dictionary<uint, string> StatusTrabalho = new Dictionary<uint, string>
        {
            {0x00000001, "PAUSED"},
            {0x00000002, "ERROR"},
            {0x00000004, "DELETING"},
            {0x00000008, "SPOOLING"},
            {0x00000010, "PRINTING"},
            {0x00000020, "OFFLINE"},
            {0x00000040, "PAPEROUT"},
            {0x00000080, "PRINTED"},
            {0x00000100, "DELETED"},
            {0x00000200, "BLOCKED_DEVQ"},
            {0x00000400, "USER_INTERVENTION"},
            {0x00000800, "RESTART"},
            {0x00001000, "COMPLETE"},
            {0x00002000, "RETAINED"},
            {0x00004000, "RENDERING_LOCALLY"}
        };

        /// <summary>
        /// Field order and types must match the native PRINTER_INFO_2 exactly, because
        /// PtrToStructure reads the fields sequentially from the buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class PRINTER_INFO_2
        {
            public string pServerName;
            public string pPrinterName;
            public string pShareName;
            public string pPortName;
            public string pDriverName;
            public string pComment;
            public string pLocation;
            public IntPtr pDevMode;
            public string pSepFile;
            public string pPrintProcessor;
            public string pDatatype;
            public string pParameters;
            public IntPtr pSecurityDescriptor;
            public uint Attributes;
            public uint Priority;
            public uint DefaultPriority;
            public uint StartTime;
            public uint UntilTime;
            public uint Status;
            public uint cJobs;
            public uint AveragePPM;
        }

        /// <summary>
        /// Must mirror the native JOB_INFO_1 layout. Its marshaled size is the stride
        /// ListarTrabalhos uses to step through the records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class JOB_INFO_1
        {
            public uint JobId;
            public string pPrinterName;
            public string pMachineName;
            public string pUserName;
            public string pDocument;
            public string pDatatype;
            public string pStatus;
            public uint Status;
            public uint Priority;
            public uint Position;
            public uint TotalPages;
            public uint PagesPrinted;
            public SYSTEMTIME Submitted;
        }

        /// <summary>
        /// Embedded inline in JOB_INFO_1 as eight 16-bit fields, matching the native SYSTEMTIME.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }
    }
}
