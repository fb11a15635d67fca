/*
 * Implements EcfDefault's printer operations (management reports, barcodes, cash supply and
 * withdrawal, tax rate, payment and totalizer registration, drawer and counters) by calling
 * functions of ElginDeclaracoes. Almost every call's integer return goes to
 * TratarRetornoDoComando, the shared checkpoint, which throws an Exception when it finds a fault.
 * A return other than 1 first has its detailed code read. The printer state is then queried and
 * its warning, error and last-error codes are decoded in that order. ReducaoZPendente, FimPapel
 * and PoucoPapel are set as side effects of this checking, and the counter lookups reload their
 * lists before searching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    public partial class ElginDefault : EcfDefault
    {
        public override void AbrirRelatorioGerencial(int id)
        {
            var relatorioGerencial = RelatoriosGerenciais.FirstOrDefault(p => p.Id == id);
            // An id with no matching report sends null as the index instead of failing here.
            var codigoRetorno = ElginDeclaracoes.Elgin_AbreRelatorioGerencialMFD(relatorioGerencial != null ? relatorioGerencial.Indice : null);

            TratarRetornoDoComando(codigoRetorno);
        }

        public override void FecharRelatorioGerencial()
        {
            var codigoRetorno = ElginDeclaracoes.Elgin_FechaRelatorioGerencial();
            TratarRetornoDoComando(codigoRetorno);
        }

        public override void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            // Each line is sent and checked on its own, so the first failing line throws and the
            // rest are not printed; an empty list sends nothing.
            foreach (var linha in linhas)
            {
                var codigoRetorno = ElginDeclaracoes.Elgin_RelatorioGerencial(linha);
                TratarRetornoDoComando(codigoRetorno);
            }
        }

        public override void AvancarLinhasRelatorioGerencial(int numeroLinhas)
        {
            // Each advanced line is printed as a single space through the report command; zero or
            // a negative count prints nothing.
            for (var i = 0; i < numeroLinhas; i++)
            {
                var codigoRetorno = ElginDeclaracoes.Elgin_RelatorioGerencial(" ");
                TratarRetornoDoComando(codigoRetorno);
            }
        }

        public override void ImprimirCodigoBarras(string informacao)
        {
            int retorno;

            // The configuration call's return is discarded, and only the CODE39 call's code goes
            // through TratarRetornoDoComando.
            ElginDeclaracoes.Elgin_ConfiguraCodigoBarrasMFD(100, 0, 0, 0, 0);
            retorno = ElginDeclaracoes.Elgin_CodigoBarrasCODE39MFD(informacao);

            TratarRetornoDoComando(retorno);
        }

        public override void EmitirSuprimento(decimal valor)
        {
            // The supply amount is formatted with 2 decimals in a width of 15 and sent with an
            // empty second argument, while withdrawal below uses width 14.
            var codigoRetorno = ElginDeclaracoes.Elgin_Suprimento(valor.FormatarCampoValor(2, 15), string.Empty);
            TratarRetornoDoComando(codigoRetorno);
        }

        public override void EmitirSangria(decimal valor)
        {
            var codigoRetorno = ElginDeclaracoes.Elgin_Sangria(valor.FormatarCampoValor(2, 14));
            TratarRetornoDoComando(codigoRetorno);
        }

        public override void CadastrarAliquota(Tributacao tipo, decimal percentual)
        {
            base.CadastrarAliquota(tipo, percentual);

            // Separators are stripped and the result is left-padded to 4 digits. For example, if
            // the helper yields "7,50" for 7.5, the printer receives "0750", and 18 read as
            // "18,00" gives "1800".
            var aliquota = percentual.FormatarCampoValor(2, 5).Trim().Replace(",", "").Replace(".", "").PreencherComCaractere(Direcao.Esquerda, 4, '0');
            // ICMS maps to 0 and every other Tributacao value maps to 1.
            var tipoAliquota = tipo == Tributacao.Icms ? 0 : 1;
            var retorno = ElginDeclaracoes.Elgin_ProgramaAliquota(aliquota, tipoAliquota);
            TratarRetornoDoComando(retorno);
        }

        public override void CadastrarEspeciePagamento(bool permiteVinculado, string descricao)
        {
            base.CadastrarEspeciePagamento(permiteVinculado, descricao);

            var valorVinc = !permiteVinculado ? "0" : "1"; // 1 = Permite e 0 = Não permite
            // The base registration has already run when this length check throws, so a rejected
            // description is still passed to the base class.
            if (descricao.Length > 16) throw new EcfInformacaoInvalidaException("Máx. 16 caracteres");
            var retorno = ElginDeclaracoes.Elgin_ProgramaFormaPagamentoMFD(descricao, valorVinc);
            TratarRetornoDoComando(retorno);
        }

        public override void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
        {
            int retorno;

            base.CadastrarTotalizadorNaoFiscal(descricao, entrada);

            // As with payment types, the base call comes first and a description over 18
            // characters then throws EcfInformacaoInvalidaException.
            if (descricao.Length > 18) throw new EcfInformacaoInvalidaException("Máx. 18 caracteres");
            retorno = ElginDeclaracoes.Elgin_NomeiaTotalizadorNaoSujeitoIcms(IndexarTotalizadorNaoFiscal(), descricao);

            TratarRetornoDoComando(retorno);
        }

        private int IndexarTotalizadorNaoFiscal()
        {
            // Picks the first totalizer whose Id converts to true. If none does, the default
            // value is passed to the printer.
            return TotalizadoresNaoFiscais.Where(tot => Convert.ToBoolean(tot.Id))
                                          .Select(tot => tot.Id)
                                          .FirstOrDefault();
        }

        public override void CadastrarRelatorioGerencial(string descricao)
        {
            int retorno;

            base.CadastrarRelatorioGerencial(descricao);

            if (descricao.Length > 18) throw new EcfInformacaoInvalidaException("Máx. 18 caracteres");
            retorno = ElginDeclaracoes.Elgin_NomeiaRelatorioGerencialMFD(IndexarRelatorioGerencialCompartilhado(), descricao);
            TratarRetornoDoComando(retorno);
        }

        private string IndexarRelatorioGerencialCompartilhado()
        {
            // Returns the Indice of the first report flagged CompartilhadoMfd, or null when none
            // is flagged, and that null is sent as the index.
            return RelatoriosGerenciais.Where(rg => rg.CompartilhadoMfd)
                                       .Select(rg => rg.Indice)
                                       .FirstOrDefault();
        }

        public override void AcionarGaveta()
        {
            var retorno = ElginDeclaracoes.Elgin_AcionaGaveta();
            TratarRetornoDoComando(retorno);
        }

        public override int RetornarCer(int sequencia)
        {
            // The list is reloaded before each lookup. If no entry matches the sequence, reading
            // its counter throws.
            CarregarRelatoriosGerenciais();

            var relatorioGerencial = RelatoriosGerenciais.FirstOrDefault(p => p.Id == sequencia);
            // Convert.ToInt32 turns the stored counter into the returned value.
            return Convert.ToInt32(relatorioGerencial.Contador);
        }

        public override int RetornarCon(int sequencia)
        {
            // Same as RetornarCer: reloads first, and an unmatched sequence throws when the
            // counter is read.
            CarregarTotalizadoresNaoFiscais();

            var computador = TotalizadoresNaoFiscais.FirstOrDefault(p => p.Id == sequencia);
            return Convert.ToInt32(computador.Contador);
        }

        public override void TratarRetornoDoComando(int codigoRetorno)
        {
            // A return of 1 counts as success and skips the detailed lookup. The state query below
            // runs in both cases.
            if (codigoRetorno != 1)
                VerificarRetornoImpressora();

            var borda = 0;
            var estadoImpressora = 0;
            var erroImpressora = 0;
            var estadoImprimindo = 0;

            // If the state query itself doesn't return 1, nothing is decoded and the method
            // returns silently.
            if (ElginDeclaracoes.Elgin_VerificaEstadoImpressoraMFD(ref borda,
                                                                   ref estadoImpressora,
                                                                   ref erroImpressora,
                                                                   ref estadoImprimindo) != 1) 
                return;

            // Warnings are decoded first so the paper flags are set before any error throws. The
            // first decoder that throws stops the ones after it.
            TratarUltimoAviso(estadoImpressora);
            TratarErroImpressora(erroImpressora);
            RetornarUltimoErro(estadoImprimindo);
        }

        private void VerificarRetornoImpressora()
        {
            var padrao = default(int);

            // The printer writes its message text into this 1024-character buffer, and the text is
            // used only by the default case.
            var stringBuilder = new StringBuilder(1024);

            ElginDeclaracoes.Elgin_RetornoImpressora(ref padrao, stringBuilder);

            // Code 0 returns quietly, 15009 sets ReducaoZPendente, and 7003 and 15011 set
            // FimPapel, all without throwing. Any other code throws with the trimmed message.
            switch (padrao)
            {
                case 0:
                    return;
                case 15009:
                    ReducaoZPendente = true;
                    return;
                case 7003:
                case 15011:
                    FimPapel = true;
                    return;
                default:
                    throw new Exception(stringBuilder.ToString().Trim());
            }
        }

        public override void TratarUltimoAviso(int codigoAviso)
        {
            var strPadrao = string.Empty;

            // Bits 128 and 64 only set flags. Bits 32 to 4 each overwrite the message, so the
            // lowest such bit wins. For example, 48 sets "Erro no Relógio" and then "Impressora em
            // Erro", which is thrown.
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
                strPadrao = "Erro no Relógio";
            }
            if ((codigoAviso & 16) >= 16)
            {
                codigoAviso = codigoAviso - 16;
                strPadrao = "Impressora em Erro";
            }
            if ((codigoAviso & 8) >= 8)
            {
                codigoAviso = codigoAviso - 8;
                strPadrao = "Comando não iniciado com ESC";
            }
            if ((codigoAviso & 4) >= 4)
            {
                codigoAviso = codigoAviso - 4;
                strPadrao = "Comando Inexistente";
            }
            // Bit 1 supplies a message only when no higher bit did, and bit 2 alone produces no
            // exception.
            if ((codigoAviso & 1) >= 1 && string.IsNullOrEmpty(strPadrao))
                strPadrao = "Número de Parâmetro(s) Inválido(s)";
            if (!string.IsNullOrEmpty(strPadrao))
            {
                throw new Exception(strPadrao);
            }
        }

        private void TratarErroImpressora(int codigoErro)
        {
            var mensagem = string.Empty;

            // Every bit from 128 down to 2 overwrites the message, so the lowest set bit decides
            // what is thrown. For example, 6 first sets "Cancelamento Não Permitido", then 2
            // replaces it with "CNPJ/IE do Proprietário Não Programado".
            if ((codigoErro & 128) >= 128)
            {
                codigoErro = codigoErro - 128;
                mensagem = "Tipo de Parâmetro de Comando Inválido";
            }
            if ((codigoErro & 64) >= 64)
            {
                codigoErro = codigoErro - 64;
                mensagem = "Memória Fiscal Lotada";
            }
            if ((codigoErro & 32) >= 32)
            {
                codigoErro = codigoErro - 32;
                mensagem = "Erro na Memória RAM";
            }
            if ((codigoErro & 16) >= 16)
            {
                codigoErro = codigoErro - 16;
                mensagem = "Alíquota Não Programada";
            }
            if ((codigoErro & 8) >= 8)
            {
                codigoErro = codigoErro - 8;
                mensagem = "Capacidade de Alíquotas Lotada";
            }
            if ((codigoErro & 4) >= 4)
            {
                codigoErro = codigoErro - 4;
                mensagem = "Cancelamento Não Permitido";
            }
            if ((codigoErro & 2) >= 2)
            {
                codigoErro = codigoErro - 2;
                mensagem = "CNPJ/IE do Proprietário Não Programado";
            }
            // Bit 1 is reported only when no other bit set a message. With a code of 0 the method
            // returns without throwing.
            if ((codigoErro & 1) >= 1 && string.IsNullOrEmpty(mensagem))
                mensagem = "Comando Não Executado";

            if (string.IsNullOrEmpty(mensagem))
                return;

            throw new Exception(mensagem);
        }

        public override void RetornarUltimoErro(int codigoErro)
        {
            // Zero, negative codes and the codes 63 and 66 are ignored. Any other code is used as
            // an index into the return table.
            if (codigoErro <= 0)
                return;

            if ((codigoErro == 63 || codigoErro == 66))
                return;

            // The code is used directly as the index into _tabelaRetornos, and the entry's text
            // becomes the exception message.
            throw new Exception(_tabelaRetornos[codigoErro]);
        }
    }
}
