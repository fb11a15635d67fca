/*
 * Drives the device through a parameter-and-command pattern: most operations clear the parameter
 * list with LimparParametrosDoEcf, add named parameters with AdicionarParametro, then send a named
 * command with ExecutarComandoNoEcf. Status checks read device registers through
 * ObterRegistradorDoEcf and map the returned codes or bits onto the base properties
 * DocumentoAberto, EstadoDocumentoAberto, GavetaAberta and DataHora. IdentificarConsumidor only
 * stores a consumer in _consumidorCpfNota; EncerrarCupomFiscal sends it before closing the coupon
 * and then clears it. Item and subtotal discounts or surcharges share one helper that turns a type
 * and value into a signed amount or percentage parameter. Cancelling and paying a non-fiscal
 * receipt reuse the fiscal coupon methods.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
    public partial class ZpmBase : EcfDefault
    {
        /// <summary>
        /// Verifica qual é o documento que esta em modo de emissão. Caso não exista documento aberto no momento 
        /// a propriedade DocumentoAberto será definida com EcfTipo.Documento.Nenhum.
        /// </summary>
        public override void VerificarDocumentoAberto()
        {
            // The register text is converted to an int, and only codes 3, 4, 12 and 15 map to a
            // document type; any other number, including 0, gives Nenhum. A non-numeric register
            // value makes Convert.ToInt32 throw instead of reaching the default branch.
            switch (Convert.ToInt32(ObterRegistradorDoEcf(ZpmBase.Registradores.TipoDocEmEmissao, "")))
            {
                case 3:
                    {
                        base.DocumentoAberto = EcfTipo.Documento.CupomFiscal;
                        break;
                    }
                case 4:
                    {
                        base.DocumentoAberto = EcfTipo.Documento.ComprovanteNaoFiscal;
                        break;
                    }
                case 12:
                    {
                        base.DocumentoAberto = EcfTipo.Documento.ComprovanteCreditoDebito;
                        break;
                    }
                case 15:
                    {
                        base.DocumentoAberto = EcfTipo.Documento.RelatorioGerencial;
                        break;
                    }
                //Qualquer outro código
                default:
                    {
                        base.DocumentoAberto = EcfTipo.Documento.Nenhum;
                        break;
                    }
            }
        }

        public override void VerificarEstadoDocumentoAberto()
        {
            // The fiscal state register is a bit field, so it is read as an int and decoded
            // separately by DefinirEstadoDocumentoAberto.
            int estadoFiscal = Convert.ToInt32(ObterRegistradorDoEcf(ZpmBase.Registradores.EstadoFiscal, ""));
            this.DefinirEstadoDocumentoAberto(estadoFiscal);
        }

        private void DefinirEstadoDocumentoAberto(int estadoFiscal)
        {
            // Bits are tested in a fixed priority order and the first set bit wins, so several set
            // bits still give one state. For example, 6 (bits 2 and 4) gives RegistroDeItem
            // because bit 2 is tested before bit 4, and 36 (32 and 4) gives Aberto. Bit 1 is not
            // tested, so a value of 1 or 0 ends in Fechado.
            if ((estadoFiscal & 32) > 0)
            {
                base.EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Aberto;
            }
            else if ((estadoFiscal & 64) > 0)
            {
                base.EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Aberto;
            }
            else if ((estadoFiscal & 2) > 0)
            {
                base.EstadoDocumentoAberto = EcfTipo.EstadoDocumento.RegistroDeItem;
            }
            else if ((estadoFiscal & 128) > 0)
            {
                base.EstadoDocumentoAberto = EcfTipo.EstadoDocumento.RegistroDeItem;
            }
            else if ((estadoFiscal & 4) > 0)
            {
                base.EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Totalizacao;
            }
            else if ((estadoFiscal & 8) > 0)
            {
                base.EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Pagamento;
            }
            else if ((estadoFiscal & 16) > 0)
            {
                base.EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Finalizacao;
            }
            else
            {
                base.EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Fechado;
            }
        }

        /// <summary>
        /// Verifica se a gaveta esta aberta.
        /// </summary>
        public override void VerificarEstadoGaveta()
        {
            // Only the exact string "1" counts as open; "0", an empty string or any other text
            // leaves GavetaAberta false.
            this.GavetaAberta = string.Equals(ObterRegistradorDoEcf(ZpmBase.Registradores.SensorGaveta, ""), "1");
        }

        /// <summary>
        /// Verifica a data e a hora do equipamento.
        /// </summary>
        public override void VerificarDataHora()
        {
            // With the slashes removed, the text is read as two digits of day, two of month and
            // four of year; PadLeft restores a missing leading zero only at the start of the
            // string.
            string data = ObterRegistradorDoEcf(ZpmBase.Registradores.Data, "").Replace("/", string.Empty).PadLeft(8, '0');
            // With the colons removed, the text is read as HHmmss, padded on the left to six
            // digits.
            string hora = ObterRegistradorDoEcf(ZpmBase.Registradores.Hora, "").Replace(":", string.Empty).PadLeft(6, '0');
            // The DateTime constructor throws if any part is out of range, so an unexpected
            // register format surfaces as an exception, not as a wrong date.
            this.DataHora = new DateTime(
                Convert.ToInt32(data.Substring(4, 4)), 
                Convert.ToInt32(data.Substring(2, 2)), 
                Convert.ToInt32(data.Substring(0, 2)),
                Convert.ToInt32(hora.Substring(0, 2)), 
                Convert.ToInt32(hora.Substring(2, 2)), 
                Convert.ToInt32(hora.Substring(4, 2)));
        }

        /// <summary>
        /// Abre a jornada fiscal do equipamento.
        /// </summary>
        /// <param name="valorFundoDeCaixa">Valor de fundo de caixa.</param>
        public override void AbrirJornadaFiscal(decimal valorFundoDeCaixa)
        {
            // The pending Z check runs before the X reading is emitted. The event arguments are
            // built from the current property values (NumeroFabricacao, DataHora, Coo and others),
            // so they reflect whatever those properties hold when the event is raised.
            this.VerificarReducaoZPendente();
            this.EmitirLeituraX();
            this.AdicionarParametro("Valor", valorFundoDeCaixa, 2);

            this.OnEmitiuLeituraXAberturaJornadaFiscalEvent(new EcfDepoisEmitirLeituraXEventArgs(this.NumeroFabricacao, this.LetraMf, this.Modelo, this.DataHora, this.Coo, this.NumeroUsuario));
        }

        public override void AbrirJornadaFiscalAposReducaoZ()
        { 
        }

        public override void AbrirCupomFiscal()
        {
            this.LimparParametrosDoEcf();
            this.ExecutarComandoNoEcf("AbreCupomFiscal");
        }

        public override void AbrirCupomFiscal(IEcfConsumidor consumidor)
        {
            this.LimparParametrosDoEcf();
            
            // Each consumer field passes through HelperString.CopiarTexto with a limit of 29
            // characters for the document, 30 for the name and 80 for the address; the same limits
            // are used in EncerrarCupomFiscal and AbrirComprovanteNaoFiscal.
            string identificacao = HelperString.CopiarTexto(consumidor.Documento, 29);
            this.AdicionarParametro("IdConsumidor", identificacao);
            this.AdicionarParametro("NomeConsumidor", HelperString.CopiarTexto(consumidor.Nome, 30));
            string endereco = HelperString.CopiarTexto(consumidor.Endereco, 80);
            this.AdicionarParametro("EnderecoConsumidor", endereco);
            this.ExecutarComandoNoEcf("AbreCupomFiscal");
        }

        public override void CancelarCupomFiscal()
        {
            this.LimparParametrosDoEcf();
            this.ExecutarComandoNoEcf("CancelaCupom");
        }

        public override void CancelarItemCupomFiscal(int numeroItem)
        {
            this.LimparParametrosDoEcf();
            this.AdicionarParametro("NumItem", numeroItem);
            this.ExecutarComandoNoEcf("CancelaItemFiscal");
        }

        public override void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento)
        {
            this.LimparParametrosDoEcf();
            // Indice is converted to an int and sent as the payment method code. Valor goes with
            // the extra argument 2 used for every monetary parameter in this class.
            this.AdicionarParametro("CodMeioPagamento", Convert.ToInt32(especiePagamento.Indice));
            this.AdicionarParametro("Valor", especiePagamento.Valor, 2);
            this.ExecutarComandoNoEcf("PagaCupom");
        }

        public override void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
            // Nothing is sent to the device here; the consumer is sent when EncerrarCupomFiscal
            // runs. Storing null means no identification command will be sent.
            this._consumidorCpfNota = consumidor;
        }

        public override void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // The Md5 text is inserted as the first line of the caller's own list, so the list is
            // changed in place and reusing it for a second call adds the line twice.
            var msgTitulo = new EcfMensagemPromocional() { Texto = this.Md5, QuebrarLinha = true };
            mensagem.Insert(0, msgTitulo);

            string menPro = this.FormatarMensagemPromocional(mensagem);

            // The free-text command is sent only when the formatted message is not blank.
            if (!string.IsNullOrWhiteSpace(menPro))
            {
                // Double quotes become a backslash and quote, and º becomes the four characters
                // \xA7, because 167.ToString("X") is "A7".
                menPro = menPro.Replace("\"", ConvertCharacterToEscapeHexadecima('\"'));
                menPro = menPro.Replace("º", ConvertCharacterToEscapeHexadecima('º'));

                this.LimparParametrosDoEcf();
                this.AdicionarParametro("TextoLivre", menPro);
                this.ExecutarComandoNoEcf("ImprimeTexto");
            }

            // The consumer is identified after the promotional text and before EncerraDocumento,
            // using the same field limits as when a coupon is opened.
            if (this._consumidorCpfNota != null)
            {
                this.LimparParametrosDoEcf();
                this.AdicionarParametro("EnderecoConsumidor", HelperString.CopiarTexto(this._consumidorCpfNota.Endereco, 80));
                this.AdicionarParametro("IdConsumidor", HelperString.CopiarTexto(this._consumidorCpfNota.Documento, 29));
                this.AdicionarParametro("NomeConsumidor", HelperString.CopiarTexto(this._consumidorCpfNota.Nome, 30));
                this.ExecutarComandoNoEcf("IdentificaConsumidor");
            }
            // Cleared whether or not it was sent, so a consumer never carries over to the next
            // coupon.
            this._consumidorCpfNota = null;

            this.LimparParametrosDoEcf();
            this.ExecutarComandoNoEcf("EncerraDocumento");
        }

        /// <summary>
        /// The parameter is an object, so Equals compares a boxed char: only the char values º, ª
        /// and the double quote match. Any other input, including a string, returns an empty
        /// string, which would delete that character if passed to Replace.
        /// </summary>
        private static string ConvertCharacterToEscapeHexadecima(object c)
        {
            if (c.Equals('º'))
            {
                const int mascIndicador = 167;
                return new StringBuilder().Append("\\x").Append(mascIndicador.ToString("X")).ToString();
            }
            else if (c.Equals('ª'))
            {
                const int mascIndicador = 166;
                return new StringBuilder().Append("\\x").Append(mascIndicador.ToString("X")).ToString();
            }
            else if (c.Equals('\"'))
            {
                return string.Concat('\\', '\"');
            }
            
            return string.Empty;
        }

        protected override string AdicionarFormatacaoNegrito(string texto)
        {
            // Wraps the text between two escape sequences: char 27, "E" and char 1 before it, and
            // char 27, "E" and char 30 after it.
            return string.Concat(((char)27), "E", ((char)1), texto, ((char)27), "E", ((char)30));
        }

        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            this.LimparParametrosDoEcf();
            // Cancelar false marks the command as applying the adjustment. NumItem is sent only
            // for positive item numbers; otherwise no item number parameter is added.
            this.AdicionarParametro("Cancelar", false);
            if(descontoAcrescimoItem.NumeroItem > 0)
                this.AdicionarParametro("NumItem", descontoAcrescimoItem.NumeroItem);
            this.ObterTipoAcrescimoDesconto(descontoAcrescimoItem.Tipo, descontoAcrescimoItem.Valor);
            this.ExecutarComandoNoEcf("AcresceItemFiscal");
        }

        private void ObterTipoAcrescimoDesconto(EcfTipo.DescontoAcrescimo tipo, decimal valor)
        {
            // A zero value adds no amount or percentage parameter at all.
            if (valor == 0)
            {
                return;
            }

            // Discounts are sent as negative values of the same parameter used for surcharges. For
            // example, DescontoValor 5.00 becomes ValorAcrescimo -5.00, and AcrescimoPercentual 10
            // becomes ValorPercentual 10. Any type not listed falls to default and becomes a
            // negative percentage.
            switch (tipo)
            {
                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    {
                        this.AdicionarParametro("ValorAcrescimo", valor * -1, 2);
                        break;
                    }
                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    {
                        this.AdicionarParametro("ValorAcrescimo", valor, 2);
                        break;
                    }
                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    {
                        this.AdicionarParametro("ValorPercentual", valor, 2);
                        break;
                    }
                default:
                    {
                        this.AdicionarParametro("ValorPercentual", valor * -1, 2);
                        break;
                    }
            }
        }

        public override void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // The base logic runs first. A zero value returns after only clearing the parameters,
            // so no AcresceSubtotal command is sent.
            base.TotalizarCupomFiscal(descontoAcrescimo);
            {
                this.LimparParametrosDoEcf();
                if (descontoAcrescimo.Valor == 0)
                {
                    return;
                }
                this.AdicionarParametro("Cancelar", false);
                this.ObterTipoAcrescimoDesconto(descontoAcrescimo.Tipo, descontoAcrescimo.Valor);
                this.ExecutarComandoNoEcf("AcresceSubtotal");
            }
        }

        public override void AbrirComprovanteNaoFiscal()
        {
            this.LimparParametrosDoEcf();
            this.ExecutarComandoNoEcf("AbreCupomNaoFiscal");
        }

        public override void AbrirComprovanteNaoFiscal(IEcfConsumidor consumidor)
        {
            this.LimparParametrosDoEcf();
            string identificacao = HelperString.CopiarTexto(consumidor.Documento, 29);
            this.AdicionarParametro("IdConsumidor", identificacao);
            this.AdicionarParametro("NomeConsumidor", HelperString.CopiarTexto(consumidor.Nome, 30));
            this.AdicionarParametro("EnderecoConsumidor", HelperString.CopiarTexto(consumidor.Endereco, 80));
            this.ExecutarComandoNoEcf("AbreCupomNaoFiscal");
        }

        public override void CancelarComprovanteNaoFiscal()
        {
            // Uses the same CancelaCupom command as the fiscal coupon.
            this.CancelarCupomFiscal();
        }

        public override void CancelarItemComprovanteNaoFiscal(int numeroItem)
        {
            this.LimparParametrosDoEcf();
            this.AdicionarParametro("NumItem", numeroItem);
            this.ExecutarComandoNoEcf("CancelaItemNaoFiscal");
        }

        public override void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            // Uses the same PagaCupom command and parameters as the fiscal coupon payment.
            this.EfetuarPagamentoCupomFiscal(especiePagamento);
        }
    }
}
