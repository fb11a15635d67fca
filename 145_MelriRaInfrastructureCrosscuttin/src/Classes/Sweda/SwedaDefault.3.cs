/*
 * Drives the device through native SwedaDeclaracoes calls. Each override makes one or more calls
 * and passes the integer return code to TratarRetornoDoComandoEx. It turns StringBuilder output
 * buffers or flag bits into base-class properties such as Ligado, PoucoPapel, DocumentoAberto and
 * DataHora. VerificarEstadoDocumentoAberto branches on DocumentoAberto, so
 * VerificarDocumentoAberto must run first for the result to be current. AbrirJornadaFiscal chains
 * four steps in a fixed order: opening the day, a clock read, a notification event and a supply
 * entry.
 */
using System;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class SwedaDefault : EcfDefault
    {
        /// <summary>
        /// Builds a report entry from a zero-based position and a raw text line, hiding the base
        /// member of the same name through new.
        /// </summary>
        private new EcfRelatorioGerencial obterItemRelatorioGerencial(int indice, string descricao)
        {
            EcfRelatorioGerencial retorno = new EcfRelatorioGerencial();
            retorno.Id = indice;
            // Indice is one-based and zero-padded to two digits, so indice 0 gives "01" and
            // indice 11 gives "12".
            retorno.Indice = (indice + 1).ToString().PadLeft(2, '0');
            // The entry text begins with a four-character counter that becomes Contador; the
            // rest, trimmed, is the description. Text shorter than four characters makes Substring
            // throw, and a non-numeric prefix makes int.Parse throw.
            retorno.Descricao = descricao.Substring(4, descricao.Length - 4).Trim();
            retorno.Contador = int.Parse(descricao.Substring(0, 4));
            return retorno;
        }

        #region Propriedades Sweda
        public override void CarregarTipo()
        {
            StringBuilder marca = new StringBuilder(15);
            StringBuilder modelo = new StringBuilder(20);
            StringBuilder tipo = new StringBuilder(7);
            // Only the tipo buffer is kept; marca and modelo are filled but discarded. Tipo is
            // assigned after TratarRetornoDoComandoEx, so it is left unchanged if that call
            // throws.
            Int32 Retorno = SwedaDeclaracoes.ECF_MarcaModeloTipoImpressoraMFD(marca, modelo, tipo);
            TratarRetornoDoComandoEx(Retorno);
            Tipo = tipo.ToString().Trim();
        }

        public override void ConfigurarIdAplicativo()
        {
            // The base call comes before the native one, and the value sent is IdAplicativo as it
            // stands afterwards, prefixed with "AP_MSG2:".
            base.ConfigurarIdAplicativo();
            Int32 Retorno = SwedaDeclaracoes.ECF_Registry_AplMensagem2("AP_MSG2:" + this.IdAplicativo);
            TratarRetornoDoComandoEx(Retorno);
        }

        public override void ConfigurarMd5()
        {
            // The base call comes first, then Md5 is sent as it stands, with no prefix.
            base.ConfigurarMd5();
            Int32 Retorno = SwedaDeclaracoes.ECF_Registry_AplMensagem1(this.Md5);
            TratarRetornoDoComandoEx(Retorno);
        }
        #endregion

        #region Estado
        public override void IniciarComunicacao()
        {
            // Initialises messages before any native call. The ECF_LigaDesligaJanelas result is
            // ignored, unlike the connection check that follows it.
            excecaoPor_Nenhuma_Impressora_Fiscal_Conectado();
            SwedaDeclaracoes.ECF_LigaDesligaJanelas("0", "0");
            Int32 Retorno = SwedaDeclaracoes.ECF_VerificaImpressoraLigada();
            TratarRetornoDoComandoEx(Retorno);
        }

        private void excecaoPor_Nenhuma_Impressora_Fiscal_Conectado()
        {
            InicializarMensagens();
        }



        public override void TerminarComunicacao()
        {
        }

        public override void VerificarEcfLigado()
        {
            Int32 Retorno = SwedaDeclaracoes.ECF_VerificaImpressoraLigada();
            // Ligado is taken from the raw return code before that code is handled, so it is true
            // only when the code is exactly 1.
            Ligado = (Retorno == 1);
            TratarRetornoDoComandoEx(Retorno);
        }

        public override void VerificarTampaAberta()
        {
        }

        public override void VerificarPoucoPapel()
        {
            Int32 Retorno;
            PoucoPapel = false;
            Int32 retorno2 = 0;
            Retorno = SwedaDeclaracoes.ECF_FlagsFiscais3MFD(ref retorno2);
            // Bit 0 of the flags word marks low paper, so flags 5 (binary 101) give true and 4
            // gives false. The flag is set before the return code is handled.
            PoucoPapel = ((retorno2 & 1) > 0);
            TratarRetornoDoComandoEx(Retorno);
        }

        public override void VerificarReducaoZPendente()
        {
            Int32 Retorno;
            StringBuilder status;
            ReducaoZPendente = false;
            status = new StringBuilder(1);
            Retorno = SwedaDeclaracoes.ECF_VerificaZPendente(status);
            TratarRetornoDoComandoEx(Retorno);
            // Pending only when the one-character buffer reads exactly "1"; any other content,
            // including an empty buffer, leaves false.
            ReducaoZPendente = (status.ToString() == "1");
        }

        public override void VerificarReducaoZEmitidaHoje()
        {
            Int32 Retorno;
            Int32 retorno2;
            ReducaoZEmitidaHoje = false;
            retorno2 = 0;
            Retorno = SwedaDeclaracoes.ECF_FlagsFiscais(ref retorno2);
            TratarRetornoDoComandoEx(Retorno);
            // Bit 3 (value 8) marks a Z reduction already issued today, so flags 12 give true and
            // 4 gives false.
            ReducaoZEmitidaHoje = ((retorno2 & 8) > 0);
        }

        public override void VerificarJornadaFiscalAberta()
        {
            Int32 Retorno;
            StringBuilder status;
            JornadaFiscalAberta = false;
            status = new StringBuilder(6);
            Retorno = SwedaDeclaracoes.ECF_DataMovimento(status);
            TratarRetornoDoComandoEx(Retorno);
            DateTime data;
            // The movement date is read as ddMMyy. When parsing fails, data stays
            // DateTime.MinValue and JornadaFiscalAberta becomes true; a date that parses gives
            // false.
            DateTime.TryParseExact(status.ToString(), "ddMMyy", null, DateTimeStyles.AllowWhiteSpaces, out data);
            JornadaFiscalAberta = (data.Date == DateTime.MinValue);
        }

        public override void VerificarDocumentoAberto()
        {
            Int32 Retorno;
            StringBuilder status;
            StringBuilder nLinhasComprovante;
            StringBuilder dataEmissao;
            StringBuilder horaEmissao;
            status = new StringBuilder(2);
            nLinhasComprovante = new StringBuilder(3);
            dataEmissao = new StringBuilder(2);
            horaEmissao = new StringBuilder(7);
            Retorno = SwedaDeclaracoes.ECF_UltimoDocumento(status, nLinhasComprovante, dataEmissao, horaEmissao);
            TratarRetornoDoComandoEx(Retorno);
            Int32 valorStatus;
            // The document type code is read from the nLinhasComprovante buffer, not from status.
            // Unparsable text yields 0 and so maps to Nenhum, as do any codes other than 2, 3, 6
            // and 8.
            Int32.TryParse(nLinhasComprovante.ToString(), out valorStatus);
            switch (valorStatus)
            {
                case 2:
                    DocumentoAberto = EcfTipo.Documento.CupomFiscal;
                    break;
                case 3:
                    DocumentoAberto = EcfTipo.Documento.ComprovanteNaoFiscal;
                    break;
                case 6:
                    DocumentoAberto = EcfTipo.Documento.ComprovanteCreditoDebito;
                    break;
                case 8:
                    DocumentoAberto = EcfTipo.Documento.RelatorioGerencial;
                    break;
                default:
                    DocumentoAberto = EcfTipo.Documento.Nenhum;
                    break;
            }
        }

        public override void VerificarEstadoDocumentoAberto()
        {
            Int32 Retorno;
            Int32 regra;
            StringBuilder status;
            StringBuilder nLinhasComprovante;
            StringBuilder dataEmissao;
            StringBuilder horaEmissao;
            status = new StringBuilder(2);
            nLinhasComprovante = new StringBuilder(3);
            dataEmissao = new StringBuilder(2);
            horaEmissao = new StringBuilder(7);
            regra = 0;
            // Only receipts and non-fiscal vouchers query the device, taking the state number from
            // the dataEmissao buffer. Credit/debit vouchers and management reports are treated as
            // state 1. Nenhum keeps 0, which decodes to Fechado.
            switch (DocumentoAberto)
            {
                case EcfTipo.Documento.CupomFiscal:
                case EcfTipo.Documento.ComprovanteNaoFiscal:
                    Retorno = SwedaDeclaracoes.ECF_UltimoDocumento(status, nLinhasComprovante, dataEmissao, horaEmissao);
                    TratarRetornoDoComandoEx(Retorno);
                    Int32.TryParse(dataEmissao.ToString(), out regra);
                    break;
                case EcfTipo.Documento.ComprovanteCreditoDebito:
                case EcfTipo.Documento.RelatorioGerencial:
                    regra = 1;
                    break;
            }
            decodificarEstadoDocumento(regra);
        }

        /// <summary>
        /// Maps 0 to 4 onto Fechado, Aberto, Totalizacao, Pagamento and Finalizacao in that order.
        /// Any other value falls back to Fechado, so 7 gives Fechado.
        /// </summary>
        private void decodificarEstadoDocumento(Int32 regra)
        {
            switch (regra)
            {
                case 0:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Fechado;
                    break;
                case 1:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Aberto;
                    break;
                case 2:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Totalizacao;
                    break;
                case 3:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Pagamento;
                    break;
                case 4:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Finalizacao;
                    break;
                default:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Fechado;
                    break;
            }
        }

        public override void VerificarEstadoGaveta()
        {
            Int32 Retorno;
            Int32 Status;
            Retorno = SwedaDeclaracoes.ECF_VerificaEstadoGaveta(out Status);
            // GavetaAberta is true only for status 0 and is set before the return code is handled.
            GavetaAberta = (Status == 0);
            TratarRetornoDoComandoEx(Retorno);
        }

        public override void VerificarDataHora()
        {
            Int32 Retorno;
            StringBuilder dataEmissao;
            StringBuilder horaEmissao;
            DateTime hora;
            dataEmissao = new StringBuilder(6);
            horaEmissao = new StringBuilder(6);
            Retorno = SwedaDeclaracoes.ECF_DataHoraImpressora(dataEmissao, horaEmissao);
            TratarRetornoDoComandoEx(Retorno);
            // Joins the date and time buffers with a space to match "ddMMyy HHmmss". If parsing
            // fails, hora stays DateTime.MinValue and DataHora is set to that.
            DateTime.TryParseExact(string.Format("{0} {1}", dataEmissao, horaEmissao), "ddMMyy HHmmss", null, DateTimeStyles.AllowWhiteSpaces, out hora);
            DataHora = hora;
        }

        #endregion

        #region Emissões de documentos
        public override void AbrirJornadaFiscal(decimal valorFundoDeCaixa)
        {
            Int32 Retorno;
            // Opens the day with fixed arguments, then refreshes DataHora so the event carries the
            // device clock. The opening cash amount is registered last through EmitirSuprimento.
            Retorno = SwedaDeclaracoes.ECF_AberturaDoDia("0", string.Empty);
            TratarRetornoDoComandoEx(Retorno);

            VerificarDataHora();

            OnEmitiuLeituraXAberturaJornadaFiscalEvent(new EcfDepoisEmitirLeituraXEventArgs(NumeroFabricacao, LetraMf, Modelo, DataHora, Coo, NumeroUsuario));

            EmitirSuprimento(valorFundoDeCaixa);
        }

        public override void AbrirJornadaFiscalAposReducaoZ()
        {
        }


        public override void AbrirCupomFiscal()
        {
            // The net item value is zeroed before every receipt opens, including when the open then
            // fails.
            _ValorLiquidoItem = 0m;
            int retorno = SwedaDeclaracoes.ECF_AbreCupom("");
            TratarRetornoDoComandoEx(retorno);
        }
        public override void AbrirCupomFiscal(IEcfConsumidor consumidor)
        {
            _ValorLiquidoItem = 0m;
            // Document, name and address are padded by PreencherComCaractere with Direcao.Esquerda
            // to 20, 30 and 79 characters respectively.
            int Retorno = SwedaDeclaracoes.ECF_AbreCupomMFD(consumidor.Documento.PreencherComCaractere(Direcao.Esquerda, 20),
                consumidor.Nome.PreencherComCaractere(Direcao.Esquerda, 30),
                consumidor.Endereco.PreencherComCaractere(Direcao.Esquerda, 79));
            TratarRetornoDoComandoEx(Retorno);
        }

        public override void CancelarCupomFiscal()
        {
            Int32 Retorno = SwedaDeclaracoes.ECF_CancelaCupom();
            TratarRetornoDoComandoEx(Retorno);
        }

        public override void CancelarItemCupomFiscal(Int32 numeroItem)
        {
            // The item number is sent as at least three digits: 7 becomes "007", and 1234 stays
            // four digits because PadLeft never truncates.
            Int32 Retorno = SwedaDeclaracoes.ECF_CancelaItemGenerico(numeroItem.ToString().PadLeft(3, '0'));
            TratarRetornoDoComandoEx(Retorno);
        }

        public override void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento)
        {
            Int32 Retorno;
            // The description is trimmed, then padded to 15 characters. The amount is formatted by
            // FormatarCampoValor(2, 0, true), then padded with '0' to 26 characters (2 + 12 + 12).
            Retorno = SwedaDeclaracoes.ECF_EfetuaFormaPagamento(especiePagamento.Descricao.Trim().PreencherComCaractere(Direcao.Esquerda, 15), especiePagamento.Valor.FormatarCampoValor(2, 0, true).PreencherComCaractere(Direcao.Esquerda, 2 + 12 + 12, '0'));
            TratarRetornoDoComandoEx(Retorno);
        }

        #endregion
    }

}
