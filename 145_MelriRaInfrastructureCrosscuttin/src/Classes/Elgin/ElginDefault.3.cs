/*
 * Drives an Elgin fiscal printer by overriding the EcfDefault hooks. Most methods call a native
 * function on ElginDeclaracoes, pass its integer return to TratarRetornoDoComando and copy the
 * result into inherited state such as Ligado, DocumentoAberto or DataHora. Setup methods write the
 * port and file paths into an Elgin.ini file beside the executable, and that file must already
 * exist. IniciarComunicacao enables extended returns before it opens the serial port, and
 * TerminarComunicacao closes the port. Status checks read printer flags as bitmasks, and
 * VerificarEstadoDocumentoAberto depends on the DocumentoAberto value set by
 * VerificarDocumentoAberto.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    public partial class ElginDefault : EcfDefault
    {
        /// <summary>
        /// Builds a report descriptor from a description that starts with a four-character counter
        /// followed by the text. For example, "0012Vendas" gives Contador 12 and Descricao
        /// "Vendas". A null or empty description gives an empty Descricao and a Contador of 0. A
        /// non-empty description shorter than four characters makes Substring throw.
        /// </summary>
        private EcfRelatorioGerencial GerarRelatorioGerencial(int identificador, String descricao)
        {
            var descricaoCaracteres = String.Empty;
            var cotaOrdem = 0;
            if (!String.IsNullOrEmpty(descricao))
            {
                descricaoCaracteres = descricao.Substring(4, descricao.Length - 4).Trim();
                cotaOrdem = descricao.Substring(0, 4).ToInt();
            }

            return new EcfRelatorioGerencial
            {
                Id = identificador,
                Indice = identificador.ToString(CultureInfo.InvariantCulture).CopiarTexto(Sentido.Direita, 2),
                Descricao = descricaoCaracteres,
                Contador = cotaOrdem
            };
        }
        /// <summary>
        /// Writes the trimmed port under key Porta in section Sistema. A missing Elgin.ini raises
        /// EcfArquivoNaoExisteException instead of being created.
        /// </summary>
        public override void ConfigurarPortaEcf(String porta)
        {
            String caminhoArquivoPlaca;

            caminhoArquivoPlaca = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elgin.ini");

            if (!System.IO.File.Exists(caminhoArquivoPlaca))
                throw new EcfArquivoNaoExisteException(caminhoArquivoPlaca);

            using (IniFile arqIni = new IniFile(caminhoArquivoPlaca))
                arqIni.Write("Sistema", "Porta", porta.Trim());
        }

        public override void ConfigurarCaminhoArquivos()
        {
            String caminhoArquivoPlaca;

            // The base configuration runs before CaminhoArquivos is written to the ini file.
            base.ConfigurarCaminhoArquivos();
            caminhoArquivoPlaca = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elgin.ini");

            if (!System.IO.File.Exists(caminhoArquivoPlaca))
                throw new EcfArquivoNaoExisteException(caminhoArquivoPlaca);

            using (IniFile arqIni = new IniFile(caminhoArquivoPlaca))
            {
                // Both Path and PathRFD receive the same folder.
                arqIni.Write("Sistema", "Path", CaminhoArquivos);
                arqIni.Write("Sistema", "PathRFD", CaminhoArquivos);
            }
        }

        public override void CarregarTipo()
        {
            // The capacities size the buffers that the native call fills. Only the type string is
            // kept, trimmed, in Tipo.
            var marca = new StringBuilder { Capacity = 15 };
            var modelo = new StringBuilder { Capacity = 20 };
            var tipo = new StringBuilder { Capacity = 7 };
            var retorno = ElginDeclaracoes.Elgin_MarcaModeloTipoImpressoraMFD(marca, modelo, tipo);
            TratarRetornoDoComando(retorno);
            Tipo = tipo.ToString().Trim();
        }

        public override void ConfigurarIdAplicativo()
        {
            base.ConfigurarIdAplicativo();

            TratarRetornoDoComando(ElginDeclaracoes.Elgin_ProgramaIdAplicativoMFD(IdAplicativo));
        }

        public override void IniciarComunicacao()
        {
            LoggerFactory.CreateLog().LogInfo("ElginDefault - Iniciando comunicação");
            // Extended returns are switched on before the port opens. The return of that switch is
            // not checked, and CarregarRetornos runs right after it.
            HabilitarRetornoEstendido();

            TratarRetornoDoComando(ElginDeclaracoes.Elgin_AbrePortaSerial());
        }

        private void HabilitarRetornoEstendido()
        {
            ElginDeclaracoes.Elgin_HabilitaDesabilitaRetornoEstendidoMFD("1");
            CarregarRetornos();
        }

        public override void TerminarComunicacao()
        {
            TratarRetornoDoComando(ElginDeclaracoes.Elgin_FechaPortaSerial());
        }

        public override void VerificarEcfLigado()
        {
            int retorno = ElginDeclaracoes.Elgin_VerificaImpressoraLigada();
            // Ligado is assigned before the return is handled, so it reflects the raw result
            // whatever that handling does.
            Ligado = retorno == 1;
            TratarRetornoDoComando(retorno);
        }

        public override void VerificarTampaAberta()
        {
            int retornoImpressora = 0;
            var activeStatus = new StringBuilder(1024);
            // This return is not passed to TratarRetornoDoComando. TampaAberta is true only when
            // the printer code equals 15019.
            ElginDeclaracoes.Elgin_RetornoImpressora(ref retornoImpressora, activeStatus);
            TampaAberta = retornoImpressora == 15019;
        }

        public override void VerificarPoucoPapel()
        {
            var sensorPoucoPapel = new StringBuilder(1);
            // Only the command return is handled here. The sensor value written into the buffer is
            // not stored.
            TratarRetornoDoComando(ElginDeclaracoes.Elgin_VerificaSensorPoucoPapelMFD(sensorPoucoPapel));
        }

        public override void VerificarFimPapel()
        {
            // Runs only while FimPapel is already true. It issues the guillotine command with
            // argument 0, and a status of 1 clears FimPapel.
            if (!FimPapel)
                return;

            try
            {
                int status = ElginDeclaracoes.Elgin_AcionaGuilhotinaMFD(0);
                FimPapel = !(status == 1);
            }
            catch (Exception) { }
        }

        public override void VerificarReducaoZPendente()
        {
            TratarRetornoDoComando(ElginDeclaracoes.Elgin_VerificaZPendente(out int pendente));
            ReducaoZPendente = pendente == 1;
        }

        public override void VerificarReducaoZEmitidaHoje()
        {
            int sinaisEmitidos = 0;
            TratarRetornoDoComando(ElginDeclaracoes.Elgin_FlagsFiscais(ref sinaisEmitidos));
            // Tests the bit with value 8. For example, flags 9 give 9 & 8 = 8, so
            // ReducaoZEmitidaHoje is true; flags 7 give 0, so it is false.
            ReducaoZEmitidaHoje = (sinaisEmitidos & 8) >= 8;
        }

        public override void VerificarJornadaFiscalAberta()
        {
            int sinaisEmitidos = 0;

            TratarRetornoDoComando(ElginDeclaracoes.Elgin_LeIndicadores(ref sinaisEmitidos));
            // Tests the bit with value 64. Flags 65 give 64, so JornadaFiscalAberta is true.
            JornadaFiscalAberta = (sinaisEmitidos & 64) >= 64;
        }

        public override void VerificarDocumentoAberto()
        {
            int sinaisEmitidos = 0, estado = 0;

            // This return is ignored. An open fiscal receipt (flag bit 1) is checked first and
            // wins over any extended status.
            ElginDeclaracoes.Elgin_FlagsFiscais(ref sinaisEmitidos);

            if ((sinaisEmitidos & 1) >= 1)
            {
                DocumentoAberto = Ecf.Types.EcfTipo.Documento.CupomFiscal;
                return;
            }

            // The extended status bits are tested in the order 4, 2, 1, so the highest set bit
            // decides. For example, estado 6 gives RelatorioGerencial. If none of these bits is
            // set, the result is Nenhum.
            ElginDeclaracoes.Elgin_StatusEstendidoMFD(ref estado);

            if ((estado & 4) >= 4)
            {
                DocumentoAberto = Ecf.Types.EcfTipo.Documento.RelatorioGerencial;
                return;
            }
            else if ((estado & 2) >= 2)
            {
                DocumentoAberto = Ecf.Types.EcfTipo.Documento.ComprovanteCreditoDebito;
                return;
            }
            else if ((estado & 1) >= 1)
            {
                DocumentoAberto = Ecf.Types.EcfTipo.Documento.ComprovanteNaoFiscal;
                return;
            }

            DocumentoAberto = Ecf.Types.EcfTipo.Documento.Nenhum;
        }

        public override void VerificarEstadoDocumentoAberto()
        {
            int sinaisEmitidos = 0, estado = 0;

            ElginDeclaracoes.Elgin_FlagsFiscais(ref sinaisEmitidos);
            ElginDeclaracoes.Elgin_StatusEstendidoMFD(ref estado);

            // With no fiscal receipt flagged, the state comes from the DocumentoAberto value
            // stored by the last VerificarDocumentoAberto call. Any other document type counts as
            // Aberto, and Nenhum counts as Fechado.
            if ((sinaisEmitidos & 1) < 1)
            {
                if (DocumentoAberto != Ecf.Types.EcfTipo.Documento.Nenhum)
                    EstadoDocumentoAberto = Ecf.Types.EcfTipo.EstadoDocumento.Aberto;
                else
                    EstadoDocumentoAberto = Ecf.Types.EcfTipo.EstadoDocumento.Fechado;
            }
            else if ((estado & 8) >= 8)
                EstadoDocumentoAberto = Ecf.Types.EcfTipo.EstadoDocumento.Totalizacao;
            else if ((sinaisEmitidos & 2) >= 2)
                EstadoDocumentoAberto = Ecf.Types.EcfTipo.EstadoDocumento.Pagamento;
            else
                EstadoDocumentoAberto = Ecf.Types.EcfTipo.EstadoDocumento.RegistroDeItem;
        }

        public override void VerificarEstadoGaveta()
        {
            int estado = 0;
            var retorno = ElginDeclaracoes.Elgin_VerificaEstadoGaveta(out estado);

            // The native state 0 is read as an open drawer. GavetaAberta is set before the return
            // is handled.
            GavetaAberta = estado == 0;
            TratarRetornoDoComando(retorno);
        }

        public override void VerificarDataHora()
        {
            StringBuilder ano, hora;
            var retorno = 0;

            // Both buffers hold six characters, the size of a ddMMyy date or an HHmmss time.
            ano = new StringBuilder { Capacity = 6 };
            hora = new StringBuilder { Capacity = 6 };
            retorno = ElginDeclaracoes.Elgin_DataHoraImpressora(ano, hora);
            TratarRetornoDoComando(retorno);

            // The date arrives as ddMMyy and the time as HHmmss, for example "150324" and
            // "142530". If parsing fails, DataHora becomes DateTime.MinValue.
            DateTime.TryParseExact($"{ano} {hora}", "ddMMyy HHmmss", null, DateTimeStyles.AllowWhiteSpaces, out DateTime dataHora);
            DataHora = dataHora;
        }

        public override void AbrirJornadaFiscal(decimal valorFundoDeCaixa)
        {
            var retorno = 0;

            // The fiscal day is opened first; then the printer clock is read so the X-reading event
            // carries the printer's own time. The opening cash float is recorded last.
            retorno = ElginDeclaracoes.Elgin_AberturaDoDia("0", String.Empty);
            TratarRetornoDoComando(retorno);

            VerificarDataHora();

            OnEmitiuLeituraXAberturaJornadaFiscalEvent(new EcfDepoisEmitirLeituraXEventArgs(
                NumeroFabricacao, LetraMf, Modelo, DataHora, Coo, NumeroUsuario));

            // EmitirSuprimento records the opening cash float after the X-reading event has been
            // raised.
            EmitirSuprimento(valorFundoDeCaixa);
        }

        public override void AbrirJornadaFiscalAposReducaoZ()
        {
        }

        /// <summary>
        /// Envia o comando para a impressora abrir um novo cupom
        /// fiscal e trata o retorno da impressora.
        /// </summary>
        public override void AbrirCupomFiscal()
        {
            var retorno = 0;

            // The net item value is reset whenever a new receipt is opened.
            valorLiquidoItem = 0;
            // The receipt is opened with an empty string argument, so no consumer is identified.
            retorno = ElginDeclaracoes.Elgin_AbreCupom("");

            TratarRetornoDoComando(retorno);
        }

        #region "Métodos Virtuais"

        /// <summary>
        /// Envia o comando para a impressora abrir um novo cupom
        /// fiscal e trata o retorno da impressora.
        /// </summary>
        /// <param name="consumidor">Informações do consumidor que irá compor o cupom fiscal</param>
        public override void AbrirCupomFiscal(IEcfConsumidor consumidor)
        {
            int retorno = 0;

            valorLiquidoItem = 0;
            // Consumer fields are padded to 20, 30 and 79 characters. PadRight only adds spaces,
            // so longer values are passed unchanged.
            var documento = consumidor.Documento.PadRight(20);
            var nomeConsumidor = consumidor.Nome.PadRight(30);
            var endereco = consumidor.Endereco.PadRight(79);
            retorno = ElginDeclaracoes.Elgin_AbreCupomMFD(documento, nomeConsumidor, endereco);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Envia o comando para a impressora cancelar o cupom
        /// fiscal que está aberto e trata o retorno da impressora.
        /// </summary>
        public override void CancelarCupomFiscal()
        {
            int retorno = ElginDeclaracoes.Elgin_CancelaCupom();
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Envia o comando para a impressora cancelar um 
        /// determinado item do cupom fiscal que está aberto e
        /// trata o retorno da impressora.
        /// </summary>
        public override void CancelarItemCupomFiscal(int numeroItem)
        {
            // The item number is converted with the invariant culture and shaped by CopiarTexto
            // with direction Direita and width 3 before it is sent.
            int retorno = ElginDeclaracoes.Elgin_CancelaItemGenerico(numeroItem.ToString(CultureInfo.InvariantCulture).CopiarTexto(Sentido.Direita, 3));
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Envia o comando para a impressora efetuar o pagamento
        /// do cupom fiscal que está aberto e trata o retorno
        /// da impressora.
        /// </summary>
        public override void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento)
        {
            // The payment description is trimmed and padded to 16 characters. The amount is
            // formatted by FormatarCampoValor with arguments 2, 13 and false.
            var descricao = especiePagamento.Descricao.Trim().PadRight(16);
            var valorPago = especiePagamento.Valor.FormatarCampoValor(2, 13, false);
            var retorno = ElginDeclaracoes.Elgin_EfetuaFormaPagamento((String)descricao, valorPago);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Envia o comando para identificar o consumidor para a 
        /// emissão do cupom fiscal e trata o retorno da impressora.
        /// </summary>
        public override void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
            // Uses the same 20, 30 and 79 field widths as AbrirCupomFiscal(IEcfConsumidor), but
            // identifies the consumer without opening a receipt.
            var documento = consumidor.Documento.PadRight(20);
            var nome = consumidor.Nome.PadRight(30);
            var endereco = consumidor.Endereco.PadRight(79);
            var retorno = ElginDeclaracoes.Elgin_IdentificaConsumidor(documento, nome, endereco);
            TratarRetornoDoComando(retorno);
        }

        #endregion
    }
}
