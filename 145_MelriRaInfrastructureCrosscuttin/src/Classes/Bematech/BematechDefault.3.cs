/*
 * A printer-specific implementation of the EcfDefault operations. It works in three ways: it loads
 * device data into inherited properties through BematechDeclaracoes calls, it edits the
 * BemaFI32.ini file in the Windows folder to configure the driver, and it decodes status bitmasks
 * into flags and document states. Each checked call hands its result code to
 * TratarRetornoDoComando before any returned buffer is used, so a failure there stops the method
 * before properties change. Many methods wrap their call in a do-while whose condition is false,
 * so the body runs exactly once. IniciarComunicacao enables extended return codes before the first
 * printer check.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public partial class BematechDefault : EcfDefault
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarNumeroUsuario()
        {
            var retorno = string.Empty;
            int resultado;
            int numeroUsuario;

            do
            {
                // The four-space string is the buffer the native call fills through ref, so its
                // length sets how many characters can come back.
                retorno = new string(' ', 4);
                resultado = BematechDeclaracoes.Bematech_FI_NumeroSubstituicoesProprietario(ref retorno);

                TratarRetornoDoComando(resultado);

                // If the first four characters are not numeric, TryParse leaves numeroUsuario at 0
                // and the method stores 0 instead of throwing.
                int.TryParse(retorno.Substring(0, 4), out numeroUsuario);

            } while (0 == 1);

            NumeroUsuario = numeroUsuario;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarPermissaoDescontoIss()
        {
            string retorno;
            int resultado;

            do
            {
                // The buffer holds 21 blanks. After trimming, any remaining character enables the
                // ISS discount, and an all-blank reply leaves it disabled.
                retorno = new string(' ', 21);
                resultado = BematechDeclaracoes.Bematech_FI_InscricaoMunicipalMFD(ref retorno);

                TratarRetornoDoComando(resultado);

            } while (0 == 1);

            PermiteDescontoIss = retorno.Trim().Any();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarRelatoriosGerenciais()
        {
            var relatoriosPath = LerRelatoriosGerenciais();

            var qtdRelatoriosPath = relatoriosPath.Count();
            // The list is cleared only after the read succeeds, so a failed read leaves the
            // previous reports in place.
            RelatoriosGerenciais.Clear();

            var i = 0;
            while (i < qtdRelatoriosPath)
            {
                // The list position becomes the report Id, so Ids follow the order the printer
                // returned them in.
                RelatoriosGerenciais.Add(CriarRelatorioGerencial(i, relatoriosPath[i]));

                i++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EcfRelatorioGerencial CriarRelatorioGerencial(int i, string s)
        {
            int contador;
            // The first four characters are read as the report's counter and the rest as the
            // description. An entry shorter than four characters throws here. A non-numeric
            // counter becomes 0.
            int.TryParse(s.Substring(0, 4), out contador);

            return
                new EcfRelatorioGerencial
                {
                    Id = i,
                    Indice = (i + 1).ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 2, '0'),
                    Descricao = s.Substring(4, s.Length - 4),
                    Contador = contador
                };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] LerRelatoriosGerenciais()
        {
            var retorno = new StringBuilder();
            // The capacity sizes the buffer the native call writes into, so the reply cannot be
            // longer than 660 characters.
            retorno.Capacity = 660;
            var resultado = BematechDeclaracoes.Bematech_FI_VerificaRelatorioGerencialMFD(retorno);

            TratarRetornoDoComando(resultado);

            // An empty reply still splits into one empty entry, which then throws in
            // CriarRelatorioGerencial when the first four characters are taken.
            return retorno.ToString().Split(new[] { RetornarCaractereSeparador() }).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConfigurarQuebraDeLinhas()
        {
            var path = string.Empty;

            do
            {
                path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "BemaFI32.ini");

            } while (0 == 1);

            // The file is not created here. A missing BemaFI32.ini throws before anything is
            // written.
            if (!System.IO.File.Exists(path)) throw new EcfArquivoNaoExisteException(path);

            using (var ini = new IniFile(path))
            {
                // Both keys are set to "1", one for linked receipts and one for management
                // reports, in the same Sistema section.
                ini.Write("Sistema", "CrLfVinculado", "1");
                ini.Write("Sistema", "CrLfGerencial", "1");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConfigurarPortaEcf(string porta)
        {
            var path = string.Empty;

            do
            {
                path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "BemaFI32.ini");

            } while (0 == 1);

            if (!System.IO.File.Exists(path)) throw new EcfArquivoNaoExisteException(path);

            using (var ini = new IniFile(path))
            {
                // The port text goes through ToStringEmptyWhenNull before it is written, so a null
                // porta does not reach Write directly.
                ini.Write("Sistema", "Porta", porta.ToStringEmptyWhenNull());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConfigurarCaminhoArquivos()
        {
            // The base implementation runs first, so CaminhoArquivos already holds its value when
            // the length check below reads it.
            base.ConfigurarCaminhoArquivos();

            var path = string.Empty;

            do
            {
                path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "BemaFI32.ini");
                // Inside this once-only loop, continue jumps to the false condition and leaves the
                // loop. Only a missing file reaches the throw.
                if (System.IO.File.Exists(path)) continue;
                throw new EcfArquivoNaoExisteException(path);
            } while (0 == 1);

            // A path of 76 characters or more is replaced by the drive root before it is stored.
            // An 80-character path, for example, becomes c:\.
            if (CaminhoArquivos.Length > 75)
            {
                CaminhoArquivos = @"c:\";
            }

            using (var ini = new IniFile(path))
            {
                ini.Write("Sistema", "Path", CaminhoArquivos);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarTipo()
        {
            int retorno;
            StringBuilder tipo;

            do
            {
                var fabricante = new StringBuilder();
                fabricante.Capacity = 16;
                var modelo = new StringBuilder();
                modelo.Capacity = 21;
                tipo = new StringBuilder();
                tipo.Capacity = 8;
                // The manufacturer and model buffers must be supplied for the call, but only the
                // type buffer is kept, trimmed, in Tipo.
                retorno = BematechDeclaracoes.Bematech_FI_MarcaModeloTipoImpressoraMFD(fabricante, modelo, tipo);

                TratarRetornoDoComando(retorno);
            } while (0 == 1);

            Tipo = tipo.ToString().Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConfigurarIdAplicativo()
        {
            base.ConfigurarIdAplicativo();

            using (var ini = new IniFile(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "BemaFI32.ini")))
            {
                // If the ini already records this IdAplicativo, the printer is not reprogrammed.
                // Repeated calls with the same id cost only a file read.
                if (Equals(ini.Read("SoftwareHouse", "NomeAplicativo"), IdAplicativo)) return;

                int resultado;

                do
                {
                    resultado = BematechDeclaracoes.Bematech_FI_ProgramaIdAplicativoMFD(IdAplicativo);

                    TratarRetornoDoComando(resultado);

                    // The ini is written only after TratarRetornoDoComando accepts the result, so
                    // a failed programming attempt is retried on the next call.
                    ini.Write("SoftwareHouse", "NomeAplicativo", IdAplicativo);

                } while (0 == 1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void IniciarComunicacao()
        {
            int retorno;

            // Extended return codes are switched on and the error table is loaded before the first
            // checked command, so TratarRetornoDoComando can interpret the reply below.
            HabilitarRetornoEstendido();

            do
            {
                // Any casing of "usb" is normalised to "USB", and other port names stay as they
                // are. A null Porta throws at ToLower.
                this.Porta = Porta.ToLower() == "usb" ? "USB" : Porta;
                retorno = BematechDeclaracoes.Bematech_FI_VerificaImpressoraLigada();

                TratarRetornoDoComando(retorno);

            } while (0 == 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HabilitarRetornoEstendido()
        {
            BematechDeclaracoes.Bematech_FI_HabilitaDesabilitaRetornoEstendidoMFD("1");
            TabelaErrorCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TerminarComunicacao() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarEcfLigado()
        {
            int resultado;

            do
            {
                resultado = BematechDeclaracoes.Bematech_FI_VerificaImpressoraLigada();

                // Ligado is set from the raw code before TratarRetornoDoComando runs, so it is
                // updated even when that call throws.
                Ligado = resultado == 1;

                TratarRetornoDoComando(resultado);

            } while (0 == 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarTampaAberta() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarPoucoPapel()
        {
            int papelAcabando;
            int retorno;
            do
            {
                papelAcabando = 0;

                // The paper flag is only filled in. Only the call's return code is acted on here.
                retorno = BematechDeclaracoes.Bematech_FI_MonitoramentoPapel(ref papelAcabando);

                TratarRetornoDoComando(retorno);

            } while (0 == 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarReducaoZPendente()
        {
            StringBuilder flag;
            var retorno = 0;

            do
            {
                flag = new StringBuilder();
                flag.Capacity = 1;
                retorno = BematechDeclaracoes.Bematech_FI_VerificaZPendente(flag);

                TratarRetornoDoComando(retorno);

            } while (0 == 1);

            // Only the exact text "1" marks a pending Z reduction. Any other content, including an
            // empty buffer, yields false.
            ReducaoZPendente = flag.ToString() == "1";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarReducaoZEmitidaHoje()
        {
            int flags;
            int retorno;

            // The flag is reset before the query, so a throw or an early return leaves it false.
            ReducaoZEmitidaHoje = false;

            do
            {
                flags = 0;

                retorno = BematechDeclaracoes.Bematech_FI_FlagsFiscais(ref flags);

                TratarRetornoDoComando(retorno);

                // Bits 64, 128, 32 and 16 are cleared one by one, but only bit 8 decides the
                // result. For example, flags = 200 (128 + 64 + 8) reduces to 8, so
                // ReducaoZEmitidaHoje becomes true, while flags = 112 (64 + 32 + 16) reduces to 0
                // and returns false.
                if ((flags & 64) >= 64) flags -= 64;

                if ((flags & 128) >= 128) flags -= 128;

                if ((flags & 32) >= 32) flags -= 32;

                if ((flags & 16) >= 16) flags -= 16;

                if ((flags & 8) < 8) return;

                ReducaoZEmitidaHoje = true;

            } while (0 == 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarJornadaFiscalAberta()
        {
            StringBuilder retorno;
            DateTime dataMovimento;

            do
            {
                JornadaFiscalAberta = false;

                retorno = new StringBuilder();

                retorno.Capacity = 6;

                var resultado = BematechDeclaracoes.Bematech_FI_DataMovimento(retorno);

                TratarRetornoDoComando(resultado);

                // The date comes back as six digits in day, month, year order. If parsing fails,
                // for example on "000000", dataMovimento stays DateTime.MinValue.
                DateTime.TryParseExact(retorno.ToString(), "ddMMyy", null, DateTimeStyles.AllowWhiteSpaces, out dataMovimento);

            } while (0 == 1);

            // An unparsed or empty date compares equal to MinValue, so the fiscal day counts as
            // open only when a real movement date was read.
            JornadaFiscalAberta = dataMovimento.Date != DateTime.MinValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarDocumentoAberto()
        {
            int flags;
            int resultado;

            do
            {
                flags = 0;

                resultado = BematechDeclaracoes.Bematech_FI_FlagsFiscais(ref flags);
                TratarRetornoDoComando(resultado);

            } while (0 == 1);

            DocumentoAberto = MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo.Documento.Nenhum;

            // Bit 1 of the fiscal flags means a fiscal coupon is open. That case wins, and the
            // extended status is not queried.
            if ((flags & 1) >= 1)
            {
                DocumentoAberto = MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo.Documento.CupomFiscal;
                return;
            }

            do
            {
                flags = 0;

                // The extended status is read into the same variable, so the bit tests below refer
                // to this second value and not to the fiscal flags.
                BematechDeclaracoes.Bematech_FI_StatusEstendidoMFD(ref flags);

            } while (0 == 1);

            // The checks run in priority order, bit 4 before bit 2 before bit 1. A value of 6, for
            // example, reports a management report, not a credit/debit receipt.
            if ((flags & 4) >= 4)
            {
                DocumentoAberto = MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo.Documento.RelatorioGerencial;
                return;
            }

            if ((flags & 2) >= 2)
            {
                DocumentoAberto = MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo.Documento.ComprovanteCreditoDebito;
                return;
            }

            if ((flags & 1) >= 1)
            {
                DocumentoAberto = MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo.Documento.ComprovanteNaoFiscal;
                return;
            }

            DocumentoAberto = MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo.Documento.Nenhum;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarEstadoDocumentoAberto()
        {
            // No printer query is made here. The state is always set to Aberto.
            EstadoDocumentoAberto = MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo.EstadoDocumento.Aberto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarEstadoGaveta()
        {
            int estado;
            int resultado;
            do
            {
                resultado = BematechDeclaracoes.Bematech_FI_VerificaEstadoGaveta(out estado);
                // A returned state of 0 means the drawer is open. The flag is assigned before the
                // return code is checked, so it is set even if that check throws.
                GavetaAberta = estado == 0;
                TratarRetornoDoComando(resultado);
            } while (0 == 1);
        }
    }
}
