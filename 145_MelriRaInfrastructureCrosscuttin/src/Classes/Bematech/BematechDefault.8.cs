/*
 * Reads the Bematech fiscal printer's warning and error status codes and builds the data of the
 * last Z reduction from its native calls. The warning and error bytes are read one bit at a time
 * from 128 down to 1: paper bits set the PoucoPapel and FimPapel flags, and the other bits pick a
 * message that is thrown as an Exception. RetornarUltimoErro sets the Z-reduction flags from two
 * codes and throws a table message for any other positive code. ObterDadosUltimaReducaoZ splits
 * the printer's reply on the separator, cuts fixed-width fields out of it, and fills each
 * configured aliquota's value from the matching total field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public partial class BematechDefault : EcfDefault
    {
        /// <summary>
        /// Tratar o último Aviso (ACK).
        /// </summary>
        /// <param name="codigoAviso"></param>
        public override void TratarUltimoAviso(int codigoAviso)
        {
            string Mensagem = "";

            // Both paper flags are cleared first, so a bit that is not set reads as false rather
            // than keeping the value from an earlier call.
            PoucoPapel = false;
            FimPapel = false;

            #region Tratar Aviso

            // Bits are tested from high to low and each later hit overwrites Mensagem, so the
            // lowest set bit from 32 to 4 decides the text; for 36 (32+4), "Erro no Relógio" is
            // replaced by "Comando Inexistente".
            if ((codigoAviso & 128) >= 128)
            {
                codigoAviso = codigoAviso - 128;
                FimPapel = true;
            }

            if ((codigoAviso & 64) >= 64)
            {
                codigoAviso = codigoAviso - 64;
                PoucoPapel = true;
            }

            if ((codigoAviso & 32) >= 32)
            {
                codigoAviso = codigoAviso - 32;
                Mensagem = "Erro no Relógio";
            }

            if ((codigoAviso & 16) >= 16)
            {
                codigoAviso = codigoAviso - 16;
                Mensagem = "Impressora em Erro";
            }

            if ((codigoAviso & 8) >= 8)
            {
                codigoAviso = codigoAviso - 8;
                Mensagem = "Comando não iniciado com ESC";
            }

            if ((codigoAviso & 4) >= 4)
            {
                codigoAviso = codigoAviso - 4;
                Mensagem = "Comando Inexistente";
            }

            // Bit 2 is dropped without any message or flag.
            if ((codigoAviso & 2) >= 2)
            {
                codigoAviso = codigoAviso - 2;
            }

            // Bit 1 only gives its message when no higher bit already set one.
            if ((codigoAviso & 1) >= 1)
            {
                if (Mensagem.Length == 0)
                    Mensagem = "Número de Parâmetro(s) Inválido(s)";
            }

            #endregion Tratar Aviso

            // The paper bits on their own never throw; only a message does.
            if (Mensagem.Length > 0)
                throw new Exception(Mensagem);
        }

        /// <summary>
        /// Tratar o último status de erro.
        /// </summary>
        /// <param name="codigoErro"></param>
        private void TratarStatusErro(int codigoErro)
        {
            string Mensagem = "";

            // Same bit scheme as the warning byte, with no flags: the last matching bit sets the
            // text. For 129 (128+1), the message stays "Tipo de Parâmetro de Comando Inválido"
            // because bit 1 only fills an empty message.
            if ((codigoErro & 128) >= 128)
            {
                codigoErro = codigoErro - 128;
                Mensagem = "Tipo de Parâmetro de Comando Inválido";
            }

            if ((codigoErro & 64) >= 64)
            {
                codigoErro = codigoErro - 64;
                Mensagem = "Memória Fiscal Lotada";
            }

            if ((codigoErro & 32) >= 32)
            {
                codigoErro = codigoErro - 32;
                Mensagem = "Erro na Memória RAM";
            }

            if ((codigoErro & 16) >= 16)
            {
                codigoErro = codigoErro - 16;
                Mensagem = "Alíquota Não Programada";
            }

            if ((codigoErro & 8) >= 8)
            {
                codigoErro = codigoErro - 8;
                Mensagem = "Capacidade de Alíquotas Lotada";
            }

            if ((codigoErro & 4) >= 4)
            {
                codigoErro = codigoErro - 4;
                Mensagem = "Cancelamento Não Permitido";
            }

            if ((codigoErro & 2) >= 2)
            {
                codigoErro = codigoErro - 2;
                Mensagem = "CNPJ/IE do Proprietário Não Programado";
            }

            if ((codigoErro & 1) >= 1)
            {
                if (Mensagem.Length == 0)
                    Mensagem = "Comando Não Executado";
            }

            if (Mensagem.Length > 0)
                throw new Exception(Mensagem);
        }

        /// <summary>
        /// Tratar o último erro (NCA).
        /// </summary>
        /// <param name="codigoErro"></param>
        public override void RetornarUltimoErro(int codigoErro)
        {
            // A zero code leaves both Z-reduction flags as they were.
            if (codigoErro != 0)
            {
                // Code 63 sets ReducaoZEmitidaHoje and clears ReducaoZPendente, and code 66 does
                // the reverse; any other nonzero code clears both.
                ReducaoZEmitidaHoje = codigoErro == 63;

                ReducaoZPendente = codigoErro == 66;

                // Codes 63 and 66 are states, not failures, so they don't throw; a negative code
                // clears the flags and returns quietly.
                if (codigoErro > 0 && codigoErro != 63 && codigoErro != 66)
                    throw new Exception(_tabelaErros[codigoErro]);
            }
        }

        protected override IEcfDadosReducaoZ ObterDadosUltimaReducaoZ(IEcfDadosReducaoZ dadosReducaoZXml)
        {
            // If the native call throws, this empty object is returned with none of the fields
            // below filled in.
            var retorno = new EcfDadosRecuperadosReducaoZ();

            // The buffer is sized before the call because the native function writes its reply
            // into it.
            StringBuilder Retorno = new StringBuilder(1278);

            //Retorno FI
            try
            {
                BematechDeclaracoes.Bematech_FI_DadosUltimaReducaoMFD(Retorno);
            }
            catch
            {
                return retorno;
            }

            retorno.NumeroUsuario = NumeroUsuario;
            retorno.CNPJUsuario = CNPJUsuario ?? string.Empty;
            retorno.Marca = Marca.ToString();
            retorno.Modelo = Modelo;
            retorno.NumeroFabricacao = NumeroFabricacao ?? string.Empty;
            retorno.MfAdicional = LetraMf;

            // The field indexes used below are positions in this split reply.
            string[] TmpRetorno = Retorno.ToString().Split(RetornarCaractereSeparador());

            // Field 36 holds DDMMYY; the two-digit year builds a year below 100, and
            // AddYears(2000) moves it into the 2000s.
            retorno.DataMovimento = new DateTime(TmpRetorno[36].Substring(4, 2).ToInt(), TmpRetorno[36].Substring(2, 2).ToInt(), TmpRetorno[36].Substring(0, 2).ToInt()).AddYears(2000);

            //Retorno FI
            StringBuilder DataReducao, HoraReducao;

            // If reading the date and time fails, it is ignored and DataHora keeps its default
            // value.
            try
            {
                DataReducao = new StringBuilder(6);
                HoraReducao = new StringBuilder(6);

                BematechDeclaracoes.Bematech_FI_DataHoraReducao(DataReducao, HoraReducao);

                retorno.DataHora = new DateTime(DataReducao.ToString().Substring(4, 2).ToInt(), DataReducao.ToString().Substring(2, 2).ToInt(), DataReducao.ToString().Substring(0, 2).ToInt(), HoraReducao.ToString().Substring(0, 2).ToInt(), HoraReducao.ToString().Substring(2, 2).ToInt(), HoraReducao.ToString().Substring(4, 2).ToInt()).AddYears(2000);
            }
            catch { }

            // The Z counter, COO and reset counter each take only the leading digits of their
            // fields: 4, 6 and 4.
            retorno.Crz = TmpRetorno[2].Substring(0, 4).ToInt();
            retorno.Coo = TmpRetorno[3].Substring(0, 6).ToInt();
            retorno.Cro = TmpRetorno[1].Substring(0, 4).ToInt();
            // Field 15 has 18 digits and the last two are cents, so a comma goes in before them.
            retorno.GrandeTotal = (TmpRetorno[15].Substring(0, 16) + "," + TmpRetorno[15].Substring(16, 2)).ToDecimal(2, 0);
            // Gross sales is this reduction's grand total minus the grand total passed in; 1500,00
            // against 1200,00 gives 300,00.
            retorno.VendaBruta = retorno.GrandeTotal - dadosReducaoZXml.GrandeTotal;

            //Declaração de Variáveis
            int Posicao = 0;
            // Posicao walks field 16, where the ICMS totals are packed 14 characters each in list
            // order, so the third ICMS aliquota reads characters 28 to 41. The aliquotas must
            // therefore keep the printer's order.
            foreach (IEcfAliquota NoAliq in retorno.Totalizadores = new List<IEcfAliquota>(this.Aliquotas))
            {
                switch (NoAliq.Tipo)
                {
                    // NaoTributada and Nao_Incidencia both read field 18.
                    case Tributacao.NaoTributada:
                        NoAliq.Valor = ConverterValor(TmpRetorno[18].Substring(0, 14));
                        break;

                    case Tributacao.Isencao:
                        NoAliq.Valor = ConverterValor(TmpRetorno[17].Substring(0, 14));
                        break;

                    case Tributacao.Nao_Incidencia:
                        NoAliq.Valor = ConverterValor(TmpRetorno[18].Substring(0, 14));
                        break;

                    case Tributacao.NaoIncidenciaIss:
                        NoAliq.Valor = ConverterValor(TmpRetorno[21].Substring(0, 14));
                        break;

                    case Tributacao.Substituicao:
                        NoAliq.Valor = ConverterValor(TmpRetorno[19].Substring(0, 14));
                        break;

                    case Tributacao.IsencaoIss:
                        NoAliq.Valor = ConverterValor(TmpRetorno[20].Substring(0, 14));
                        break;

                    // These types get no total from the reply and keep whatever Valor they already
                    // had.
                    case Tributacao.Cancelamento:
                    case Tributacao.Desconto:
                    case Tributacao.Acrescimo:
                    case Tributacao.CancelamentoIss:
                    case Tributacao.DescontoIss:
                    case Tributacao.AcrescimoIss:
                        break;

                    // Every type not listed above also takes the next 14-character slot of field
                    // 16 and moves the offset on.
                    case Tributacao.Icms:
                    default:
                        NoAliq.Valor = ConverterValor(TmpRetorno[16].Substring(Posicao, 14));
                        Posicao += 14;
                        break;
                }
            }

            // These lists are filled from the driver's current configuration, not from the
            // reduction reply.
            retorno.TotalizadoresNaoFiscais = new List<IEcfComprovanteNaoFiscal>(TotalizadoresNaoFiscais);
            retorno.RelatoriosGerenciais = new List<IEcfRelatorioGerencial>(RelatoriosGerenciais);
            retorno.EspeciesPagamento = new List<IEcfEspeciePagamento>(EspeciesPagamento);

            return retorno;
        }

        /// <summary>
        /// The owner's CNPJ as the printer holds it, trimmed.
        /// </summary>
        protected override string CNPJUsuario
        {
            get
            {
                // Returns null unless the native call returns 1; the callers above turn that null
                // into an empty string.
                var cnpj = new StringBuilder(18);
                var inscricaoEstadual = new StringBuilder(15);
                return BematechDeclaracoes.Bematech_FI_CGC_IE(cnpj, inscricaoEstadual) == 1 ? cnpj.ToString().Trim() : null;
            }
        }

        /// <summary>
        /// The 14-character value has 12 integer digits and 2 decimals, so "00000001234567" becomes
        /// "000000012345,67".
        /// </summary>
        private decimal ConverterValor(string value) => (value.Substring(0, 12) + "," + value.Substring(12, 2)).ToDecimal(2, 0);
    }
}
