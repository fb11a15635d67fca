/*
 * Turns fiscal printer results into exceptions that carry Portuguese messages.
 * InicializarMensagens builds two tables that map codes to text. The library's negative return
 * codes are looked up by TratarRetornoDoComandoEx, and the printer's error codes by
 * RetornarUltimoErro. TratarRetornoDoComando asks the printer for its status bytes. It passes ST1
 * to TratarUltimoAviso, which records the paper flags and throws on the other warning bits it
 * tests, and then passes ST3 to RetornarUltimoErro. Both fields stay null until
 * InicializarMensagens has run, so it has to come before any call that reaches a table lookup.
 */
using System;
using System.Collections.Generic;
using System.Runtime;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class SwedaDefault : EcfDefault
    { 
        /// <summary>
        /// The messages for the library's negative return codes and for the printer's error codes
        /// (ST3), filled by InicializarMensagens when communication starts.
        /// </summary>
        private Dictionary<int, string> _mensagensRetorno;
        /// <summary>
        /// Holds the library's negative codes and the printer's own codes in one table, so a
        /// negative key here can carry different wording from the same key in _mensagensRetorno.
        /// </summary>
        private Dictionary<int, string> _mensagensErro;

        /// <summary>
        /// Replaces both tables with newly built dictionaries on every call. Before the first call
        /// both fields are null, so a lookup through either table fails with NullReferenceException
        /// instead of producing a message. Codes that never reach a lookup still work without it:
        /// zero or positive codes in TratarRetornoDoComandoEx, and 0, 63, 66 or negative codes in
        /// RetornarUltimoErro.
        /// </summary>
        private void InicializarMensagens()
        { 
            // The collection initializer calls Add for each pair. A repeated key, such as a second
            // -3, would make Add throw ArgumentException, so this field would not be assigned and
            // the second table would not be built either.
            _mensagensRetorno = new Dictionary<int, string>{ 
                { -1, "Falta movimento em um dos arquivos binários." }, 
                { -2, "Parâmetro inválido na função." }, 
                { -3, "Não existe movimento." }, 
                { -27, "Status do ECF diferente de 6,0,0,0 (ACK, ST1, ST2 e ST3)." }, 
                { -30, "Função não implementada no ECF matricial." }
            };

            // Keys run from -1 to -28 with gaps, then from 0 through 208. The same Add rule
            // applies, so an edited or added code must keep its key unique. Two keys may share a
            // text, as 103 and 113 do.
            _mensagensErro = new Dictionary<int, string>{ 
                { -1, "Erro de Execução na Função. Verifique!" }, 
                { -2, "Parâmetro Inválido!" }, 
                { -3, "Alíquota não programada!" }, 
                { -5, "Erro ao Abrir a Porta de Comunicação" }, 
                { -6, "Ecf desligado!" }, 
                { -8, "Erro ao Criar ou Gravar no Arquivo Retorno.txt ou Status.txt" }, 
                { -18, "Não foi possível abrir arquivo INTPOS.001!" }, 
                { -19, "Parâmetro diferentes!" }, 
                { -20, "Transação cancelada pelo Operador!" }, 
                { -21, "A Transação não foi aprovada!" }, 
                { -22, "Não foi possível terminal a Impressão!" }, 
                { -23, "Não foi possível terminal a Operação!" }, 
                { -24, "Forma de pagamento não programada." }, 
                { -25, "Totalizador não fiscal não programado." }, 
                { -26, "Transação já Efetuada!" }, 
                { -27, "Status da impressora diferente de 6,0,0,0 (Ack, St1, St2 e St3)." }, 
                { -28, "Não há informações para serem Impressas!" }, 
                { 0, "COMANDO OK" }, 
                { 1, "COMANDO INVÁLIDO" }, 
                { 2, "ERRO DESCONHECIDO" }, 
                { 3, "NÚMERO DE PARÂMETRO INVÁLIDO" }, 
                { 4, "TIPO DE PARÂMETRO INVÁLIDO" }, 
                { 5, "TODAS ALÍQUOTAS JÁ PROGRAMADAS" }, 
                { 6, "TOTALIZADOR NÃO FISCAL JÁ PROGRAMADO" }, 
                { 7, "CUPOM FISCAL ABERTO" }, 
                { 8, "CUPOM FISCAL FECHADO" }, 
                { 9, "ECF OCUPADO" }, { 10, "IMPRESSORA EM ERRO" }, 
                { 11, "IMPRESSORA SEM PAPEL" }, 
                { 12, "IMPRESSORA COM CABEÇA LEVANTADA" }, 
                { 13, "IMPRESSORA OFF LINE" }, 
                { 14, "ALÍQUOTA NÃO PROGRAMADA" }, 
                { 15, "TERMINADOR DE STRING FALTANDO" }, 
                { 16, "ACRÉSCIMO OU DESCONTO MAIOR QUE O TOTAL DO CUPOM FISCAL" }, 
                { 17, "CUPOM FISCAL SEM ITEM VENDIDO" }, 
                { 18, "COMANDO NÃO EFETIVADO" }, 
                { 19, "SEM ESPAÇO PARA NOVAS FORMAS DE PAGAMENTO" }, 
                { 20, "FORMA DE PAGAMENTO NÃO PROGRAMADA" }, 
                { 21, "ÍNDICE MAIOR QUE NÚMERO DE FORMA DE PAGAMENTO" }, 
                { 22, "FORMAS DE PAGAMENTO ENCERRADAS" }, 
                { 23, "CUPOM NÃO TOTALIZADO" }, 
                { 24, "COMANDO MAIOR QUE 7Fh (127d)" }, 
                { 25, "CUPOM FISCAL ABERTO E SEM ÍTEM" }, 
                { 26, "CANCELAMENTO NÃO IMEDIATAMENTE APÓS" }, 
                { 27, "CANCELAMENTO JÁ EFETUADO" }, 
                { 28, "COMPROVANTE DE CRÉDITO OU DÉBITO NÃO PERMITIDO OU JÁ EMITIDO" }, 
                { 29, "MEIO DE PAGAMENTO NÃO PERMITE TEF" }, 
                { 30, "SEM COMPROVANTE NÃO FISCAL ABERTO" }, 
                { 31, "COMPROVANTE DE CRÉDITO OU DÉBITO JÁ ABERTO" }, 
                { 32, "REIMPRESSÃO NÃO PERMITIDA" }, 
                { 33, "COMPROVANTE NÃO FISCAL JÁ ABERTO" }, 
                { 34, "TOTALIZADOR NÃO FISCAL NÃO PROGRAMADO" }, 
                { 35, "CUPOM NÃO FISCAL SEM ÍTEM VENDIDO" }, 
                { 36, "ACRÉSCIMO E DESCONTO MAIOR QUE TOTAL CNF" }, 
                { 37, "MEIO DE PAGAMENTO NÃO INDICADO" }, 
                { 38, "MEIO DE PAGAMENTO DIFERENTE DO TOTAL DO RECEBIMENTO" }, 
                { 39, "NÃO PERMITIDO MAIS DE UMA SANGRIA OU SUPRIMENTO" }, 
                { 40, "RELATÓRIO GERENCIAL JÁ PROGRAMADO" }, 
                { 41, "RELATÓRIO GERENCIAL NÃO PROGRAMADO" }, 
                { 42, "RELATÓRIO GERENCIAL NÃO PERMITIDO" }, 
                { 43, "MFD NÃO INICIALIZADA" }, 
                { 44, "MFD AUSENTE" }, 
                { 45, "MFD SEM NÚMERO DE SÉRIE" }, 
                { 46, "MFD JÁ INICIALIZADA" }, 
                { 47, "MFD LOTADA" }, 
                { 48, "CUPOM NÃO FISCAL ABERTO" }, 
                { 49, "MEMÓRIA FISCAL DESCONECTADA" }, 
                { 50, "MEMÓRIA FISCAL SEM NÚMERO DE SÉRIE DA MFD" }, 
                { 51, "MEMÓRIA FISCAL LOTADA" }, 
                { 52, "DATA INICIAL INVÁLIDA" }, 
                { 53, "DATA FINAL INVÁLIDA" }, 
                { 54, "CONTADOR DE REDUÇÃO Z INICIAL INVÁLIDO" }, 
                { 55, "CONTADOR DE REDUÇÃO Z FINAL INVÁLIDO" }, 
                { 56, "ERRO DE ALOCAÇÃO" }, 
                { 57, "DADOS DO RTC INCORRETOS" }, 
                { 58, "DATA ANTERIOR AO ÚLTIMO DOCUMENTO EMITIDO" }, 
                { 59, "FORA DE INTERVENÇÃO TÉCNICA" }, 
                { 60, "EM INTERVENÇÃO TÉCNICA" }, 
                { 61, "ERRO NA MEMÓRIA DE TRABALHO" }, 
                { 62, "JÁ HOUVE MOVIMENTO NO DIA" }, 
                { 63, "BLOQUEIO POR RZ" }, 
                { 64, "FORMA DE PAGAMENTO ABERTA" }, 
                { 65, "AGUARDANDO PRIMEIRO PROPRIETÁRIO" }, 
                { 66, "AGUARDANDO RZ" }, 
                { 67, "ECF OU LOJA IGUAL A ZERO" }, 
                { 68, "CUPOM ADICIONAL NÃO PERMITIDO" }, 
                { 69, "DESCONTO MAIOR QUE TOTAL VENDIDO EM ICMS" }, 
                { 70, "RECEBIMENTO NÃO FISCAL NULO NÃO PERMITIDO" }, 
                { 71, "ACRÉSCIMO OU DESCONTO MAIOR QUE TOTAL NÃO FISCAL" }, 
                { 72, "MEMÓRIA FISCAL LOTADA PARA NOVO CARTUCHO" }, 
                { 73, "ERRO DE GRAVAÇÃO NA MF" }, 
                { 74, "ERRO DE GRAVAÇÃO NA MFD" }, 
                { 75, "DADOS DO RTC ANTERIORES AO ÚLTIMO DOC ARMAZENADO" }, 
                { 76, "MEMÓRIA FISCAL SEM ESPAÇO PARA GRAVAR LEITURAS DA MFD" }, 
                { 77, "MEMÓRIA FISCAL SEM ESPAÇO PARA GRAVAR VERSAO DO SB" }, 
                { 78, "DESCRIÇÃO IGUAL A DEFAULT NÃO PERMITIDO" }, 
                { 79, "EXTRAPOLADO NÚMERO DE REPETIÇÕES PERMITIDAS" }, 
                { 80, "SEGUNDA VIA DO COMPROVANTE DE CRÉDITO OU DÉBITO NÃO PERMITIDO" }, 
                { 81, "PARCELAMENTO FORA DA SEQUÊNCIA" }, 
                { 82, "COMPROVANTE DE CRÉDITO OU DÉBITO ABERTO" }, 
                { 83, "TEXTO COM SEQUÊNCIA DE ESC INVÁLIDA" }, 
                { 84, "TEXTO COM SEQUÊNCIA DE ESC INCOMPLETA" }, 
                { 85, "VENDA COM VALOR NULO" }, 
                { 86, "ESTORNO DE VALOR NULO" }, 
                { 87, "FORMA DE PAGAMENTO DIFERENTE DO TOTAL DA SANGRIA" }, 
                { 88, "REDUÇÃO NÃO PERMITIDA EM INTERVENÇÃO TÉCNICA" }, 
                { 89, "AGUARDANDO RZ PARA ENTRADA EM INTERVENÇÃO TÉCNICA" }, 
                { 90, "FORMA DE PAGAMENTO COM VALOR NULO NÃO PERMITIDO" }, 
                { 91, "ACRÉSCIMO E DESCONTO MAIOR QUE VALOR DO ÍTEM" }, 
                { 92, "AUTENTICAÇÃO NÃO PERMITIDA" }, 
                { 93, "TIMEOUT NA VALIDAÇÃO" }, 
                { 94, "COMANDO NÃO EXECUTADO EM IMPRESSORA BILHETE DE PASSAGEM" }, 
                { 95, "COMANDO NÃO EXECUTADO EM IMPRESSORA DE CUPOM FISCAL" }, 
                { 96, "CUPOM NÃO FISCAL FECHADO" }, 
                { 97, "PARÂMETRO NÃO ASCII EM CAMPO ASCII" }, 
                { 98, "PARÂMETRO NÃO ASCII NUMÉRICO EM CAMPO ASCII NUMÉRICO" }, 
                { 99, "TIPO DE TRANSPORTE INVÁLIDO" }, 
                { 100, "DATA E HORA INVÁLIDA" }, 
                { 101, "SEM RELATÓRIO GERENCIAL OU COMPROVANTE DE CRÉDITO OU DÉBITO ABERTO" }, 
                { 102, "NÚMERO DO TOTALIZADOR NÃO FISCAL INVÁLIDO" }, 
                { 103, "PARÂMETRO DE ACRÉSCIMO OU DESCONTO INVÁLIDO" }, 
                { 104, "ACRÉSCIMO OU DESCONTO EM SANGRIA OU SUPRIMENTO NÃO PERMITIDO" }, 
                { 105, "NÚMERO DO RELATÓRIO GERENCIAL INVÁLIDO" }, 
                { 106, "FORMA DE PAGAMENTO ORIGEM NÃO PROGRAMADA" }, 
                { 107, "FORMA DE PAGAMENTO DESTINO NÃO PROGRAMADA" }, 
                { 108, "ESTORNO MAIOR QUE FORMA PAGAMENTO" }, 
                { 109, "CARACTER NUMÉRICO NA CODIFICAÇÃO GT NÃO PERMITIDO" }, 
                { 110, "ERRO NA INICIALIZAÇÃO DA MF" }, 
                { 111, "NOME DO TOTALIZADOR EM BRANCO NÃO PERMITIDO" }, 
                { 112, "DATA E HORA ANTERIORES AO ÚLTIMO DOC ARMAZENADO" }, 
                { 113, "PARÂMETRO DE ACRÉSCIMO OU DESCONTO INVÁLIDO" }, 
                { 114, "ÍTEM ANTERIOR AOS TREZENTOS ÚLTIMOS" }, 
                { 115, "ÍTEM NÃO EXISTE OU JÁ CANCELADO" }, 
                { 116, "CÓDIGO COM ESPAÇOS NÃO PERMITIDO" }, 
                { 117, "DESCRICAO SEM CARACTER ALFABÉTICO NÃO PERMITIDO" }, 
                { 118, "ACRÉSCIMO MAIOR QUE VALOR DO ÍTEM" }, { 119, "DESCONTO MAIOR QUE VALOR DO ÍTEM" }, { 120, "DESCONTO EM ISS NÃO PERMITIDO" }, 
                { 121, "ACRÉSCIMO EM ÍTEM JÁ EFETUADO" }, 
                { 122, "DESCONTO EM ÍTEM JÁ EFETUADO" }, 
                { 123, "ERRO NA MEMÓRIA FISCAL CHAMAR CREDENCIADO" }, 
                { 124, "AGUARDANDO GRAVAÇÃO NA MEMÓRIA FISCAL" }, 
                { 125, "CARACTER REPETIDO NA CODIFICAÇÃO DO GT" }, 
                { 126, "VERSÃO JÁ GRAVADA NA MEMÓRIA FISCAL" }, 
                { 127, "ESTOURO DE CAPACIDADE NO CHEQUE" }, 
                { 128, "TIMEOUT NA LEITURA DO CHEQUE" }, 
                { 129, "MÊS INVÁLIDO" }, 
                { 130, "COORDENADA INVÁLIDA" }, 
                { 131, "SOBREPOSIÇÃO DE TEXTO" }, 
                { 132, "SOBREPOSIÇÃO DE TEXTO NO VALOR" }, 
                { 133, "SOBREPOSIÇÃO DE TEXTO NO EXTENSO" }, 
                { 134, "SOBREPOSIÇÃO DE TEXTO NO FAVORECIDO" }, 
                { 135, "SOBREPOSIÇÃO DE TEXTO NA LOCALIDADE" }, 
                { 136, "SOBREPOSIÇÃO DE TEXTO NO OPCIONAL" }, 
                { 137, "SOBREPOSIÇÃO DE TEXTO NO DIA" }, 
                { 138, "SOBREPOSIÇÃO DE TEXTO NO MÊS" }, 
                { 139, "SOBREPOSIÇÃO DE TEXTO NO ANO" }, 
                { 140, "USANDO MFD DE OUTRO ECF" }, 
                { 141, "PRIMEIRO DADO DIFERENTE DE ESC OU 1C" }, 
                { 142, "NÃO PERMITIDO ALTERAR SEM INTERVENÇÃO TÉCNICA" }, 
                { 143, "DADOS DA ÚLTIMA RZ CORROMPIDOS" }, 
                { 144, "COMANDO NÃO PERMITIDO NO MODO INICIALIZAÇÃO" }, 
                { 145, "AGUARDANDO ACERTO DE RELÓGIO" }, 
                { 146, "MFD JÁ INICIALIZADA PARA OUTRA MF" }, 
                { 147, "AGUARDANDO ACERTO DO RELÓGIO OU DESBLOQUEIO PELO TECLADO" }, 
                { 148, "VALOR FORMA DE PAGAMENTO MAIOR QUE MÁXIMO PERMITIDO" }, 
                { 149, "RAZÃO SOCIAL EM BRANCO" }, 
                { 150, "NOME DE FANTASIA EM BRANCO" }, 
                { 151, "ENDEREÇO EM BRANCO" }, 
                { 152, "ESTORNO DE CDC NÃO PERMITIDO" }, 
                { 153, "DADOS DO PROPRIETÁRIO IGUAIS AO ATUAL" }, 
                { 154, "ESTORNO DE FORMA DE PAGAMENTO NÃO PERMITIDO" }, 
                { 155, "DESCRIÇÃO FORMA DE PAGAMENTO IGUAL JÁ PROGRAMADA" }, 
                { 156, "ACERTO DE HORÁRIO DE VERÃO SÓ IMEDIATAMENTE APÓS RZ" }, 
                { 157, "IT NÃO PERMITIDA MF RESERVADA PARA RZ" }, 
                { 158, "SENHA CNPJ INVÁLIDA" }, 
                { 159, "TIMEOUT NA INICIALIZAÇÃO DA NOVA MF" }, 
                { 160, "NÃO ENCONTRADO DADOS NA MFD" }, 
                { 161, "SANGRIA OU SUPRIMENTO DEVEM SER ÚNICOS NO CNF" }, 
                { 162, "ÍNDICE DA FORMA DE PAGAMENTO NULO NÃO PERMITIDO" }, 
                { 163, "UF DESTINO INVÁLIDA" }, 
                { 164, "TIPO DE TRANSPORTE INCOMPATÍVEL COM UF DESTINO" }, 
                { 165, "DESCRIÇÃO DO PRIMEIRO ÍTEM DO BILHETE DE PASSAGEM DIFERENTE DE TARIFA" }, 
                { 166, "AGUARDANDO IMPRESSÃO DE CHEQUE OU AUTENTICAÇÃO" }, 
                { 167, "NÃO PERMITIDO PROGRAMAÇAO CNPJ IE COM ESPAÇOS EM BRANCO" }, 
                { 168, "NÃO PERMITIDO PROGRAMAÇÃO UF COM ESPAÇOS EM BRANCO" }, 
                { 169, "NÚMERO DE IMPRESSÕES DA FITA DETALHE NESTA INTERVENÇÃO TÉCNICA ESGOTADO" }, 
                { 170, "CF JÁ SUBTOTALIZADO" }, 
                { 171, "CUPOM NÃO SUBTOTALIZADO" }, 
                { 172, "ACRÉSCIMO EM SUBTOTAL JÁ EFETUADO" }, { 173, "DESCONTO EM SUBTOTAL JÁ EFETUADO" }, { 174, "ACRÉSCIMO NULO NÃO PERMITIDO" }, { 175, "DESCONTO NULO NÃO PERMITIDO" }, { 176, "CANCELAMENTO DE ACRÉSCIMO OU DESCONTO EM SUBTOTAL NÃO PERMITIDO" }, 
                { 177, "DATA INVÁLIDA" }, { 178, "VALOR DO CHEQUE NULO NÃO PERMITIDO" }, { 179, "VALOR DO CHEQUE INVÁLIDO" }, { 180, "CHEQUE SEM LOCALIDADE NÃO PERMITIDO" }, { 181, "CANCELAMENTO ACRÉSCIMO EM ÍTEM NÃO PERMITIDO" }, { 182, "CANCELAMENTO DESCONTO EM ÍTEM NÃO PERMITIDO" }, { 183, "NÚMERO MÁXIMO DE ÍTENS ATINGIDO" }, { 184, "NÚMERO DE ÍTEM NULO NÃO PERMITIDO" }, { 185, "MAIS QUE DUAS ALÍQUOTAS DIFERENTES NO BILHETE DE PASSAGEM NÃO PERMITIDO" }, { 186, "ACRÉSCIMO OU DESCONTO EM ITEM NÃO PERMITIDO" }, { 187, "CANCELAMENTO DE ACRÉSCIMO OU DESCONTO EM ITEM NÃO PERMITIDO" }, { 188, "CLICHE JÁ IMPRESSO" }, { 189, "TEXTO OPCIONAL DO CHEQUE EXCEDEU O MÁXIMO PERMITIDO" }, { 190, "IMPRESSÃO AUTOMÁTICA NO VERSO NÃO PERMITIDO NESTE EQUIPAMENTO" }, { 191, "TIMEOUT NA INSERÇÃO DO CHEQUE" }, { 192, "OVERFLOW NA CAPACIDADE DE TEXTO DO COMPROVANTE DE CRÉDITO OU DÉBITO" }, { 193, "PROGRAMAÇÃO DE ESPAÇOS ENTRE CUPONS MENOR QUE O MÍNIMO PERMITIDO" }, { 194, "EQUIPAMENTO NÃO POSSUI LEITOR DE CHEQUE" }, { 195, "PROGRAMAÇÃO DE ALÍQUOTA COM VALOR NULO NÃO PERMITIDO" }, { 196, "PARÂMETRO BAUD RATE INVÁLIDO" }, { 197, "CONFIGURAÇÃO PERMITIDA SOMENTE PELA PORTA DOS FISCO" }, { 198, "VALOR TOTAL DO ITEM EXCEDE 11 DÍGITOS" }, { 199, "PROGRAMAÇÃO DA MOEDA COM ESPAÇOS EM BRACO NÃO PERMITIDO" }, { 200, "CASAS DECIMAIS DEVEM SER PROGRAMADAS COM 2 OU 3" }, { 201, "NÃO PERMITE CADASTRAR USUÁRIOS DIFERENTES NA MESMA MFD" }, { 202, "IDENTIFICAÇÃO DO CONSUMIDOR NÃO PERMITIDA PARA SANGRIA OU SUPRIMENTO" }, { 203, "CASAS DECIMAIS EM QUANTIDADE MAIOR DO QUE A PERMITIDA" }, { 204, "CASAS DECIMAIS DO UNITÁRIO MAIOR DO QUE O PERMITIDA" }, { 205, "POSIÇÃO RESERVADA PARA ICMS" }, { 206, "POSIÇÃO RESERVADA PARA ISS" }, { 207, "TODAS AS ALÍQUOTAS COM A MESMA VINCULAÇÃO NÃO PERMITIDO" }, { 208, "DATA DE EMBARQUE ANTERIOR A DATA DE EMISSÃO" } }; 
        } 

        /// <summary>
        /// Only negative codes are errors here; zero and positive values return without any action.
        /// A negative code missing from _mensagensRetorno, such as -4, makes the Dictionary indexer throw
        /// KeyNotFoundException instead of raising an exception with a message.
        /// </summary>
        public void TratarRetornoDoComandoEx( int codigoRetorno)
        { 
            // Zero and every positive value skip the lookup entirely. For example, -27 throws the
            // -27 text from _mensagensRetorno, not the differently worded -27 entry in
            // _mensagensErro.
            if (codigoRetorno < 0) 
            { 
                // The exception message is the table text as it stands, with no code number
                // attached, so a caller that needs the number must keep codigoRetorno itself.
                throw new Exception( _mensagensRetorno[codigoRetorno]); 
            } 
        } 

        /// <summary>
        /// Reads the printer's current status and checks it in two stages. ST1 goes through
        /// TratarUltimoAviso first, then ST3 goes through RetornarUltimoErro. If TratarUltimoAviso
        /// throws, RetornarUltimoErro is never reached, so an ST1 warning hides any ST3 error from
        /// the same status read. Because both stages can throw, callers should treat this as the
        /// point where a failed printer command surfaces.
        /// </summary>
        public override void TratarRetornoDoComando( int codigoRetorno)
        { 
            // Variables passed by ref must be definitely assigned before the call, which is why
            // all four start at zero.
            int nAck = 0; 
            int nSt1 = 0; 
            int nSt2 = 0; 
            int nSt3 = 0; 
            SwedaDeclaracoes.ECF_RetornoImpressoraMFD( ref nAck, ref nSt1, ref nSt2, ref nSt3); 
            // This call has to come before RetornarUltimoErro. PoucoPapel and FimPapel are updated
            // here even when the ST3 check later throws, and even when this call throws.
            TratarUltimoAviso( nSt1); 
            RetornarUltimoErro( nSt3); 
        } 

        /// <summary>
        /// Treats ST1 as a bit field. Bits 64 and 128 only set the paper flags and never cause an
        /// exception. Bits 32, 16, 4, 2 and 1 each select a message. Both flags are assigned before
        /// any test can throw, so they reflect this status even when an exception follows. Each
        /// flag is overwritten on every call, so a cleared bit turns its flag back to false.
        /// </summary>
        public override void TratarUltimoAviso( int codigoAviso)
        { 
            // Masking with a single bit and comparing with that bit is true exactly when the bit
            // is set. For example, 192 (128 + 64) sets both PoucoPapel and FimPapel to true and,
            // with no lower tested bit set, returns without throwing.
            this.PoucoPapel = (codigoAviso & 64) >= 64; 
            this.FimPapel = (codigoAviso & 128) >= 128; 
            // Stays empty unless one of the tested warning bits is set. That emptiness is what
            // lets a status with only paper bits return normally.
            string mensagem = string.Empty; 
            // The tests run from the highest bit down, and each match overwrites mensagem, so when
            // several bits are set the lowest one wins. For example, 98 (64 + 32 + 2) sets
            // PoucoPapel, picks the clock message at bit 32, replaces it with the open receipt
            // message at bit 2, and throws that one.
            if ((codigoAviso & 32) >= 32)
            { 
                mensagem = "Erro de Relógio"; 
            } 
            if ((codigoAviso & 16) >= 16)
            { 
                mensagem = "Impressora em Erro"; 
            } 
            if ((codigoAviso & 4) >= 4)
            { 
                mensagem = "Comando Inexistente"; 
            } 
            if ((codigoAviso & 2) >= 2)
            { 
                mensagem = "Cupom Fiscal Aberto"; 
            } 
            // Bit 1 is tested last, so its message takes precedence over every other warning
            // whenever it is set.
            if ((codigoAviso & 1) >= 1)
            { 
                mensagem = "Número de Parâmetros do Comando Errado"; 
            } 
            // At most one exception is raised per call, carrying only the surviving message. Any
            // other warning bits set in the same status are not reported.
            if (!string.IsNullOrEmpty(mensagem))
            { 
                throw new Exception( mensagem); 
            } 
        } 

        /// <summary>
        /// Maps an ST3 code from the printer to an exception. Codes 63 and 66 leave by the first
        /// case without throwing; in _mensagensErro these are BLOQUEIO POR RZ and AGUARDANDO RZ, so
        /// those two states reach the caller as a normal return. Zero and negative values also
        /// return quietly.
        /// </summary>
        public override void RetornarUltimoErro( int codigoErro)
        { 
            switch (codigoErro) { 
                // Both case labels share one block. Adding another code that should pass without
                // an exception means adding a label here, not removing its table entry, because
                // the table is still needed for the message in other paths.
                case 63: 
                case 66: 
                { 
                    break; 
                } 
                default: 
                { 
                    // Only positive codes throw, because 0 means COMANDO OK. A positive code with
                    // no entry in _mensagensErro, such as 209, makes the Dictionary indexer throw
                    // KeyNotFoundException instead of raising an exception with a message. New
                    // printer codes therefore need a table entry.
                    if (codigoErro > 0) 
                    { 
                        // For example, codigoErro 11 throws with the text IMPRESSORA SEM PAPEL,
                        // and 7 throws with CUPOM FISCAL ABERTO.
                        throw new Exception( _mensagensErro[codigoErro]); 
                    } 
                    // Reached only for zero or negative codes, which end the method without any
                    // effect.
                    break; 
                } 
            } 
        } 
    } 
}
