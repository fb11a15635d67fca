using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;

namespace Suite.Tests.Tef
{
    /// <summary>
    /// The far end of the exchange files, played by the test: it takes each request, acknowledges
    /// it in the status file and, for the operations that have one, writes the answer the test
    /// gave for that header. It keeps every request it took.
    /// </summary>
    public sealed class GerenciadorDeTeste : IDisposable
    {
        private readonly ITef _tef;
        private readonly Thread _thread;
        private volatile bool _parar;

        public GerenciadorDeTeste(ITef tef)
        {
            _tef = tef;
            _thread = new Thread(Atender) { IsBackground = true };
            _thread.Start();
        }

        public List<TefArquivo> Requisicoes { get; } = new List<TefArquivo>();

        public Dictionary<string, string[]> Respostas { get; } = new Dictionary<string, string[]>();

        public bool Mudo { get; set; }

        public IEnumerable<string> Cabecalhos => Requisicoes.ToList().Select(r => r.LerInformacao(0, 0).AsString);

        private void Atender()
        {
            while (!_parar)
            {
                Thread.Sleep(5);
                if (Mudo || !File.Exists(_tef.ArquivoReq))
                    continue;

                var requisicao = new TefArquivo();
                requisicao.LerArquivo(_tef.ArquivoReq);
                File.Delete(_tef.ArquivoReq);
                lock (Requisicoes)
                    Requisicoes.Add(requisicao);

                var cabecalho = requisicao.LerInformacao(0, 0).AsString;
                var id = requisicao.LerInformacao(1, 0).AsString;
                File.WriteAllLines(_tef.ArquivoSts, new[] { "000-000 = " + cabecalho, "001-000 = " + id, "999-999 = 0" });
                if (Respostas.TryGetValue(cabecalho, out var resposta))
                {
                    Thread.Sleep(20);
                    File.WriteAllLines(_tef.ArquivoResp, new[] { "000-000 = " + cabecalho, "001-000 = " + id }.Concat(resposta).Concat(new[] { "999-999 = 0" }));
                }
            }
        }

        public void Dispose()
        {
            _parar = true;
            _thread.Join();
        }
    }
}
