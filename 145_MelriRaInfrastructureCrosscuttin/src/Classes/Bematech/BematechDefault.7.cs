/*
 * Wraps a handful of fiscal printer commands: naming a managerial report type, opening the cash
 * drawer, and reading the counters of report types and non-fiscal totalizers. It also turns each
 * command's integer return code into either a status check or an exception. Each command calls a
 * native function on BematechDeclaracoes and passes its result to TratarRetornoDoComando. That
 * method throws on 0 or on a negative code, and for a positive code it queries the printer status
 * and hands the three status bytes to their handlers. Negative codes are turned into messages
 * through _tabelaErros, so TabelaErrorCode must have filled that field before such a code arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;


namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public partial class BematechDefault : EcfDefault
    {
        /// <summary>
        /// A caller cannot tell apart "no totalizer has an Indice" and "the first Indice is not a
        /// number", because both give 0. For example, a first indexed entry of "03" gives 3, while
        /// "A1" gives 0 even if later entries hold valid numbers. If TotalizadoresNaoFiscais is
        /// null, Where throws ArgumentNullException before the loop starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected int RetornarPosicaoLivreTotalizadorNaoFiscal()
        {
            // Only entries with a non-empty Indice are considered. The first such entry ends the
            // loop, so at most one value is ever parsed.
            foreach (string numeroTotalizador in TotalizadoresNaoFiscais.Where(x => !string.IsNullOrEmpty(x.Indice)).Select(x => x.Indice))
            {
                int posicao;
                // If the number is not a valid integer, TryParse sets posicao to 0. So a malformed
                // Indice gives the same result as having no entry at all.
                int.TryParse(numeroTotalizador, out posicao);

                return posicao;
            }
            // Reached when the sequence yields no Indice, which includes an empty
            // TotalizadoresNaoFiscais.
            return 0;
        }

        /// <summary>
        /// Names a managerial report type on the printer in three steps: the base override, a
        /// length check, then the native call whose code goes through TratarRetornoDoComando. The
        /// base call runs before the length check, so whatever the base method does still happens
        /// for a description that is then rejected here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CadastrarRelatorioGerencial(string descricao)
        {
            base.CadastrarRelatorioGerencial(descricao);

            // Exactly 17 characters is accepted and 18 is rejected. A null description reaches
            // .Length and throws NullReferenceException unless the base call has already thrown.
            if (descricao.Length > 17)
                throw new EcfInformacaoInvalidaException("Máx. 17 caracteres");

            // The slot is the text Indice of the first report type that has one. If none has an
            // Indice, null is passed to the native call unchanged.
            int retorno = BematechDeclaracoes.Bematech_FI_NomeiaRelatorioGerencialMFD(
                RetornarPosicaoLivreRelatorioGerencial(), descricao);

            // A zero or negative code becomes an exception here, so a failed naming always
            // surfaces to the caller.
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// No reload happens before this lookup, unlike RetornarCer, so it reads
        /// RelatoriosGerenciais as it stands at the time of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string RetornarPosicaoLivreRelatorioGerencial()
        {
            // Returns the Indice of the first report type that has one, or null when none do.
            // Unlike the totalizer lookup, the value is passed on as text without parsing.
            return RelatoriosGerenciais.Where(x => !string.IsNullOrEmpty(x.Indice)).Select(x => x.Indice)
                .FirstOrDefault();
        }

        /// <summary>
        /// Takes no arguments and returns nothing; success or failure is seen only through the
        /// exception rules of TratarRetornoDoComando.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AcionarGaveta()
        {
            int retorno = BematechDeclaracoes.Bematech_FI_AcionaGaveta();
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Reloads the report list first, so the counter comes from fresh data rather than from an
        /// earlier load. Report types are matched by Id, not by Indice. For example, sequencia 2
        /// with an entry of Id 2 and Contador 15 returns 15.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int RetornarCer(int sequencia)
        {
            CarregarRelatoriosGerenciais();
            IEcfRelatorioGerencial relatorioGerencial =
                RelatoriosGerenciais.FirstOrDefault(x => x.Id == sequencia);

            // An unknown sequence returns 0, the same value as a report type whose counter is
            // zero.
            if (relatorioGerencial == null)
                return 0;

            return relatorioGerencial.Contador;
        }

        /// <summary>
        /// Mirrors RetornarCer for non-fiscal totalizers: reload, match by Id, and return the
        /// counter or 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int RetornarCon(int sequencia)
        {
            CarregarTotalizadoresNaoFiscais();

            IEcfComprovanteNaoFiscal comprovanteNaoFiscal =
                TotalizadoresNaoFiscais.FirstOrDefault(x => x.Id == sequencia);

            // As with report types, a missing Id and a zero counter both give 0.
            if (comprovanteNaoFiscal == null)
                return 0;

            return comprovanteNaoFiscal.Contador;
        }

        /// <summary>
        /// Replaces _tabelaErros with a new dictionary each time it runs, so any earlier table is
        /// discarded. Negative keys hold library-level failures and keys from 0 upward hold printer
        /// replies. Each key may appear only once: the collection initializer calls Add, and a
        /// repeated key would throw ArgumentException when this method runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TabelaErrorCode()
        {
            // The negative keys are -1 to -8 and -18 to -28 only, so a code such as -9 has no
            // entry and the lookup in TratarRetornoDoComando would throw KeyNotFoundException
            // instead of the intended message.
            _tabelaErros = new Dictionary<int, string>
            {
                {-1, "Erro de Execução na Função. Verifique!"},
                {-2, "Parâmetro Inválido!"},
                {-3, "Alíquota não programada!"},
                {-4, "Arquivo BemaFI32.INI não encontrado. Verifique!"},
                {-5, "Erro ao Abrir a Porta de Comunicação"},
                {-6, "Ecf desligado!"},
                {-7, "Banco Não Cadastrado no Arquivo BemaFI32.ini"},
                {-8, "Erro ao Criar ou Gravar no Arquivo Retorno.txt ou Status.txt"},
                {-18, "Não foi possível abrir arquivo INTPOS.001!"},
                {-19, "Parâmetro diferentes!"},
                {-20, "Transação cancelada pelo Operador!"},
                {-21, "A Transação não foi aprovada!"},
                {-22, "Não foi possível terminar a Impressão!"},
                {-23, "Não foi possível terminar a Operação!"},
                {-24, "Forma de pagamento não programada."},
                {-25, "Totalizador não fiscal não programado."},
                {-26, "Transação já Efetuada!"},
                {-27, "Status da impressora diferente de 6,0,0,0 (Ack, St1, St2 e St3)."},
                {-28, "Não há Mensarmações para serem Impressas!"},
                {0, "COMANDO OK"},
                {1, "COMANDO INVÁLIDO"},
                {2, "ERRO DESCONHECIDO"},
                {3, "NÚMERO DE PARÂMETRO INVÁLIDO"},
                {4, "TIPO DE PARÂMETRO INVÁLIDO"},
                {5, "TODAS ALÍQUOTAS JÁ PROGRAMADAS"},
                {6, "TOTALIZADOR NÃO FISCAL JÁ PROGRAMADO"},
                {7, "CUPOM FISCAL ABERTO"},
                {8, "CUPOM FISCAL FECHADO"},
                {9, "ECF OCUPADO"},
                {10, "IMPRESSORA EM ERRO"},
                {11, "IMPRESSORA SEM PAPEL"},
                {12, "IMPRESSORA COM CABEÇA LEVANTADA"},
                {13, "IMPRESSORA OFF LINE"},
                {14, "ALÍQUOTA NÃO PROGRAMADA"},
                {15, "TERMINADOR DE STRING FALTANDO"},
                {16, "ACRÉSCIMO OU DESCONTO MAIOR QUE O TOTAL DO CUPOM FISCAL"},
                {17, "CUPOM FISCAL SEM ITEM VENDIDO"},
                {18, "COMANDO NÃO EFETIVADO"},
                {19, "SEM ESPAÇO PARA NOVAS FORMAS DE PAGAMENTO"},
                {20, "FORMA DE PAGAMENTO NÃO PROGRAMADA"},
                {21, "ÍNDICE MAIOR QUE NÚMERO DE FORMA DE PAGAMENTO"},
                {22, "FORMAS DE PAGAMENTO ENCERRADAS"},
                {23, "CUPOM NÃO TOTALIZADO"},
                {24, "COMANDO MAIOR QUE 7Fh (127d)"},
                {25, "CUPOM FISCAL ABERTO E SEM ITEM"},
                {26, "CANCELAMENTO NÃO IMEDIATAMENTE APÓS"},
                {27, "CANCELAMENTO JÁ EFETUADO"},
                {28, "COMPROVANTE DE CRÉDITO OU DÉBITO NÃO PERMITIDO OU JÁ EMITIDO"},
                {29, "MEIO DE PAGAMENTO NÃO PERMITE TEF"},
                {30, "SEM COMPROVANTE NÃO FISCAL ABERTO"},
                {31, "COMPROVANTE DE CRÉDITO OU DÉBITO JÁ ABERTO"},
                {32, "REIMPRESSÃO NÃO PERMITIDA"},
                {33, "COMPROVANTE NÃO FISCAL JÁ ABERTO"},
                {34, "TOTALIZADOR NÃO FISCAL NÃO PROGRAMADO"},
                {35, "CUPOM NÃO FISCAL SEM ITEM VENDIDO"},
                {36, "ACRÉSCIMO E DESCONTO MAIOR QUE TOTAL CNF"},
                {37, "MEIO DE PAGAMENTO NÃO INDICADO"},
                {38, "MEIO DE PAGAMENTO DIFERENTE DO TOTAL DO RECEBIMENTO"},
                {39, "NÃO PERMITIDO MAIS DE UMA SANGRIA OU SUPRIMENTO"},
                {40, "RELATÓRIO GERENCIAL JÁ PROGRAMADO"},
                {41, "RELATÓRIO GERENCIAL NÃO PROGRAMADO"},
                {42, "RELATÓRIO GERENCIAL NÃO PERMITIDO"},
                {43, "MFD NÃO INICIALIZADA"},
                {44, "MFD AUSENTE"},
                {45, "MFD SEM NÚMERO DE SÉRIE"},
                {46, "MFD JÁ INICIALIZADA"},
                {47, "MFD LOTADA"},
                {48, "CUPOM NÃO FISCAL ABERTO"},
                {49, "MEMÓRIA FISCAL DESCONECTADA"},
                {50, "MEMÓRIA FISCAL SEM NÚMERO DE SÉRIE DA MFD"},
                {51, "MEMÓRIA FISCAL LOTADA"},
                {52, "DATA INICIAL INVÁLIDA"},
                {53, "DATA FINAL INVÁLIDA"},
                {54, "CONTADOR DE REDUÇÃO Z INICIAL INVÁLIDO"},
                {55, "CONTADOR DE REDUÇÃO Z FINAL INVÁLIDO"},
                {56, "ERRO DE ALOCAÇÃO"},
                {57, "DADOS DO RTC INCORRETOS"},
                {58, "DATA ANTERIOR AO ÚLTIMO DOCUMENTO EMITIDO"},
                {59, "FORA DE INTERVENÇÃO TÉCNICA"},
                {60, "EM INTERVENÇÃO TÉCNICA"},
                {61, "ERRO NA MEMÓRIA DE TRABALHO"},
                {62, "JÁ HOUVE MOVIMENTO NO DIA"},
                {63, "BLOQUEIO POR RZ"},
                {64, "FORMA DE PAGAMENTO ABERTA"},
                {65, "AGUARDANDO PRIMEIRO PROPRIETÁRIO"},
                {66, "AGUARDANDO RZ"},
                {67, "ECF OU LOJA IGUAL A ZERO"},
                {68, "CUPOM ADICIONAL NÃO PERMITIDO"},
                {69, "DESCONTO MAIOR QUE TOTAL VENDIDO EM ICMS"},
                {70, "RECEBIMENTO NÃO FISCAL NULO NÃO PERMITIDO"},
                {71, "ACRÉSCIMO OU DESCONTO MAIOR QUE TOTAL NÃO FISCAL"},
                {72, "MEMÓRIA FISCAL LOTADA PARA NOVO CARTUCHO"},
                {73, "ERRO DE GRAVAÇÃO NA MF"},
                {74, "ERRO DE GRAVAÇÃO NA MFD"},
                {75, "DADOS DO RTC ANTERIORES AO ÚLTIMO DOC ARMAZENADO"},
                {76, "MEMÓRIA FISCAL SEM ESPAÇO PARA GRAVAR LEITURAS DA MFD"},
                {77, "MEMÓRIA FISCAL SEM ESPAÇO PARA GRAVAR VERSAO DO SB"},
                {78, "DESCRIÇÃO IGUAL A DEFAULT NÃO PERMITIDO"},
                {79, "EXTRAPOLADO NÚMERO DE REPETIÇÕES PERMITIDAS"},
                {80, "SEGUNDA VIA DO COMPROVANTE DE CRÉDITO OU DÉBITO NÃO PERMITIDO"},
                {81, "PARCELAMENTO FORA DA SEQUÊNCIA"},
                {82, "COMPROVANTE DE CRÉDITO OU DÉBITO ABERTO"},
                {83, "TEXTO COM SEQUÊNCIA DE ESC INVÁLIDA"},
                {84, "TEXTO COM SEQUÊNCIA DE ESC INCOMPLETA"},
                {85, "VENDA COM VALOR NULO"},
                {86, "ESTORNO DE VALOR NULO"},
                {87, "FORMA DE PAGAMENTO DIFERENTE DO TOTAL DA SANGRIA"},
                {88, "REDUÇÃO NÃO PERMITIDA EM INTERVENÇÃO TÉCNICA"},
                {89, "AGUARDANDO RZ PARA ENTRADA EM INTERVENÇÃO TÉCNICA"},
                {90, "FORMA DE PAGAMENTO COM VALOR NULO NÃO PERMITIDO"},
                {91, "ACRÉSCIMO E DESCONTO MAIOR QUE VALOR DO ITEM"},
                {92, "AUTENTICAÇÃO NÃO PERMITIDA"},
                {93, "TIMEOUT NA VALIDAÇÃO"},
                {94, "COMANDO NÃO EXECUTADO EM IMPRESSORA BILHETE DE PASSAGEM"},
                {95, "COMANDO NÃO EXECUTADO EM IMPRESSORA DE CUPOM FISCAL"},
                {96, "CUPOM NÃO FISCAL FECHADO"},
                {97, "PARÂMETRO NÃO ASCII EM CAMPO ASCII"},
                {98, "PARÂMETRO NÃO ASCII NUMÉRICO EM CAMPO ASCII NUMÉRICO"},
                {99, "TIPO DE TRANSPORTE INVÁLIDO"},
                {100, "DATA E HORA INVÁLIDA"},
                {101, "SEM RELATÓRIO GERENCIAL OU COMPROVANTE DE CRÉDITO OU DÉBITO ABERTO"},
                {102, "NÚMERO DO TOTALIZADOR NÃO FISCAL INVÁLIDO"},
                {103, "PARÂMETRO DE ACRÉSCIMO OU DESCONTO INVÁLIDO"},
                {104, "ACRÉSCIMO OU DESCONTO EM SANGRIA OU SUPRIMENTO NÃO PERMITIDO"},
                {105, "NÚMERO DO RELATÓRIO GERENCIAL INVÁLIDO"},
                {106, "FORMA DE PAGAMENTO ORIGEM NÃO PROGRAMADA"},
                {107, "FORMA DE PAGAMENTO DESTINO NÃO PROGRAMADA"},
                {108, "ESTORNO MAIOR QUE FORMA PAGAMENTO"},
                {109, "CARACTER NUMÉRICO NA CODIFICAÇÃO GT NÃO PERMITIDO"},
                {110, "ERRO NA INICIALIZAÇÃO DA MF"},
                {111, "NOME DO TOTALIZADOR EM BRANCO NÃO PERMITIDO"},
                {112, "DATA E HORA ANTERIORES AO ÚLTIMO DOC ARMAZENADO"},
                {113, "PARÂMETRO DE ACRÉSCIMO OU DESCONTO INVÁLIDO"},
                {114, "ITEM ANTERIOR AOS TREZENTOS ÚLTIMOS"},
                {115, "ITEM NÃO EXISTE OU JÁ CANCELADO"},
                {116, "CÓDIGO COM ESPAÇOS NÃO PERMITIDO"},
                {117, "DESCRICAO SEM CARACTER ALFABÉTICO NÃO PERMITIDO"},
                {118, "ACRÉSCIMO MAIOR QUE VALOR DO ITEM"},
                {119, "DESCONTO MAIOR QUE VALOR DO ITEM"},
                {120, "DESCONTO EM ISS NÃO PERMITIDO"},
                {121, "ACRÉSCIMO EM ITEM JÁ EFETUADO"},
                {122, "DESCONTO EM ITEM JÁ EFETUADO"},
                {123, "ERRO NA MEMÓRIA FISCAL CHAMAR CREDENCIADO"},
                {124, "AGUARDANDO GRAVAÇÃO NA MEMÓRIA FISCAL"},
                {125, "CARACTER REPETIDO NA CODIFICAÇÃO DO GT"},
                {126, "VERSÃO JÁ GRAVADA NA MEMÓRIA FISCAL"},
                {127, "ESTOURO DE CAPACIDADE NO CHEQUE"},
                {128, "TIMEOUT NA LEITURA DO CHEQUE"},
                {129, "MÊS INVÁLIDO"},
                {130, "COORDENADA INVÁLIDA"},
                {131, "SOBREPOSIÇÃO DE TEXTO"},
                {132, "SOBREPOSIÇÃO DE TEXTO NO VALOR"},
                {133, "SOBREPOSIÇÃO DE TEXTO NO EXTENSO"},
                {134, "SOBREPOSIÇÃO DE TEXTO NO FAVORECIDO"},
                {135, "SOBREPOSIÇÃO DE TEXTO NA LOCALIDADE"},
                {136, "SOBREPOSIÇÃO DE TEXTO NO OPCIONAL"},
                {137, "SOBREPOSIÇÃO DE TEXTO NO DIA"},
                {138, "SOBREPOSIÇÃO DE TEXTO NO MÊS"},
                {139, "SOBREPOSIÇÃO DE TEXTO NO ANO"},
                {140, "USANDO MFD DE OUTRO ECF"},
                {141, "PRIMEIRO DADO DIFERENTE DE ESC OU 1C"},
                {142, "NÃO PERMITIDO ALTERAR SEM INTERVENÇÃO TÉCNICA"},
                {143, "DADOS DA ÚLTIMA RZ CORROMPIDOS"},
                {144, "COMANDO NÃO PERMITIDO NO MODO INICIALIZAÇÃO"},
                {145, "AGUARDANDO ACERTO DE RELÓGIO"},
                {146, "MFD JÁ INICIALIZADA PARA OUTRA MF"},
                {147, "AGUARDANDO ACERTO DO RELÓGIO OU DESBLOQUEIO PELO TECLADO"},
                {148, "VALOR FORMA DE PAGAMENTO MAIOR QUE MÁXIMO PERMITIDO"},
                {149, "RAZÃO SOCIAL EM BRANCO"},
                {150, "NOME DE FANTASIA EM BRANCO"},
                {151, "ENDEREÇO EM BRANCO"},
                {152, "ESTORNO DE CDC NÃO PERMITIDO"},
                {153, "DADOS DO PROPRIETÁRIO IGUAIS AO ATUAL"},
                {154, "ESTORNO DE FORMA DE PAGAMENTO NÃO PERMITIDO"},
                {155, "DESCRIÇÃO FORMA DE PAGAMENTO IGUAL JÁ PROGRAMADA"},
                {156, "ACERTO DE HORÁRIO DE VERÃO SÓ IMEDIATAMENTE APÓS RZ"},
                {157, "IT NÃO PERMITIDA MF RESERVADA PARA RZ"},
                {158, "SENHA CNPJ INVÁLIDA"},
                {159, "TIMEOUT NA INICIALIZAÇÃO DA NOVA MF"},
                {160, "NÃO ENCONTRADO DADOS NA MFD"},
                {161, "SANGRIA OU SUPRIMENTO DEVEM SER ÚNICOS NO CNF"},
                {162, "ÍNDICE DA FORMA DE PAGAMENTO NULO NÃO PERMITIDO"},
                {163, "UF DESTINO INVÁLIDA"},
                {164, "TIPO DE TRANSPORTE INCOMPATÍVEL COM UF DESTINO"},
                {165, "DESCRIÇÃO DO PRIMEIRO ITEM DO BILHETE DE PASSAGEM DIFERENTE DE TARIFA"},
                {166, "AGUARDANDO IMPRESSÃO DE CHEQUE OU AUTENTICAÇÃO"},
                {167, "NÃO PERMITIDO PROGRAMAÇAO CNPJ IE COM ESPAÇOS EM BRANCO"},
                {168, "NÃO PERMITIDO PROGRAMAÇÃO UF COM ESPAÇOS EM BRANCO"},
                {169, "NÚMERO DE IMPRESSÕES DA FITA DETALHE NESTA INTERVENÇÃO TÉCNICA ESGOTADO"},
                {170, "CF JÁ SUBTOTALIZADO"},
                {171, "CUPOM NÃO SUBTOTALIZADO"},
                {172, "ACRÉSCIMO EM SUBTOTAL JÁ EFETUADO"},
                {173, "DESCONTO EM SUBTOTAL JÁ EFETUADO"},
                {174, "ACRÉSCIMO NULO NÃO PERMITIDO"},
                {175, "DESCONTO NULO NÃO PERMITIDO"},
                {176, "CANCELAMENTO DE ACRÉSCIMO OU DESCONTO EM SUBTOTAL NÃO PERMITIDO"},
                {177, "DATA INVÁLIDA"},
                {178, "VALOR DO CHEQUE NULO NÃO PERMITIDO"},
                {179, "VALOR DO CHEQUE INVÁLIDO"},
                {180, "CHEQUE SEM LOCALIDADE NÃO PERMITIDO"},
                {181, "CANCELAMENTO ACRÉSCIMO EM ITEM NÃO PERMITIDO"},
                {182, "CANCELAMENTO DESCONTO EM ITEM NÃO PERMITIDO"},
                {183, "NÚMERO MÁXIMO DE ÍTENS ATINGIDO"},
                {184, "NÚMERO DE ITEM NULO NÃO PERMITIDO"},
                {185, "MAIS QUE DUAS ALÍQUOTAS DIFERENTES NO BILHETE DE PASSAGEM NÃO PERMITIDO"},
                {186, "ACRÉSCIMO OU DESCONTO EM ITEM NÃO PERMITIDO"},
                {187, "CANCELAMENTO DE ACRÉSCIMO OU DESCONTO EM ITEM NÃO PERMITIDO"},
                {188, "CLICHE JÁ IMPRESSO"},
                {189, "TEXTO OPCIONAL DO CHEQUE EXCEDEU O MÁXIMO PERMITIDO"},
                {190, "IMPRESSÃO AUTOMÁTICA NO VERSO NÃO PERMITIDO NESTE EQUIPAMENTO"},
                {191, "TIMEOUT NA INSERÇÃO DO CHEQUE"},
                {192, "OVERFLOW NA CAPACIDADE DE TEXTO DO COMPROVANTE DE CRÉDITO OU DÉBITO"},
                {193, "PROGRAMAÇÃO DE ESPAÇOS ENTRE CUPONS MENOR QUE O MÍNIMO PERMITIDO"},
                {194, "EQUIPAMENTO NÃO POSSUI LEITOR DE CHEQUE"},
                {195, "PROGRAMAÇÃO DE ALÍQUOTA COM VALOR NULO NÃO PERMITIDO"},
                {196, "PARÂMETRO BAUD RATE INVÁLIDO"},
                {197, "CONFIGURAÇÃO PERMITIDA SOMENTE PELA PORTA DOS FISCO"},
                {198, "VALOR TOTAL DO ITEM EXCEDE 11 DÍGITOS"},
                {199, "PROGRAMAÇÃO DA MOEDA COM ESPAÇOS EM BRACO NÃO PERMITIDO"},
                {200, "CASAS DECIMAIS DEVEM SER PROGRAMADAS COM 2 OU 3"},
                {201, "NÃO PERMITE CADASTRAR USUÁRIOS DIFERENTES NA MESMA MFD"},
                {202, "IDENTIFICAÇÃO DO CONSUMIDOR NÃO PERMITIDA PARA SANGRIA OU SUPRIMENTO"},
                {203, "CASAS DECIMAIS EM QUANTIDADE MAIOR DO QUE A PERMITIDA"},
                {204, "CASAS DECIMAIS DO UNITÁRIO MAIOR DO QUE O PERMITIDA"},
                {205, "POSIÇÃO RESERVADA PARA ICMS"},
                {206, "POSIÇÃO RESERVADA PARA ISS"},
                {207, "TODAS AS ALÍQUOTAS COM A MESMA VINCULAÇÃO NÃO PERMITIDO"},
                {208, "DATA DE EMBARQUE ANTERIOR A DATA DE EMISSÃO"},
                {209, "ALÍQUOTA DE ISS NÃO PERMITIDA SEM INSCRIÇÃO MUNICIPAL"},
                {210, "RETORNO PACOTE CLICHE FORA DA SEQUÊNCIA"},
                {211, "ESPAÇO PARA ARMAZENAMENTO DO CLICHE ESGOTADO"},
                {212, "CLICHE GRÁFICO NÃO DISPONÍVEL PARA CONFIRMAÇÃO"},
                {213, "CRC DO CLICHE GRÁFICO DIFERENTE DO INFORMADO"},
                {214, "INTERVALO INVÁLIDO"},
                {215, "USUÁRIO JÁ PROGRAMADO"},
                {217, "DETECTADA ABERTURA DO EQUIPAMENTO"},
                {218, "CANCELAMENTO DE ACRÉSCIMO/DESCONTO NÃO PERMITIDO"}
            };
        }

        /// <summary>
        /// Sorts the code into three cases. Zero throws a communication error. Any positive code
        /// leads to a status query. A negative code throws with its table message. For example, 1
        /// reads ack, st1, st2 and st3 and passes them on, while -6 throws with the text stored
        /// under -6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TratarRetornoDoComando(int codigoRetorno)
        {
            // This runs before the range check below, so 0 never reaches the status branch.
            if (codigoRetorno == 0)
                throw new Exception("Erro de comunicação");

            // Because 0 was handled above, this branch only sees codes of 1 and higher.
            if (codigoRetorno >= 0)
            {
                // C# requires ref arguments to be definitely assigned before the call, which is
                // why the four variables are set to 0 first.
                int acknowledge, st1, st2, st3;
                acknowledge = 0;
                st1 = 0;
                st2 = 0;
                st3 = 0;
                // The native call writes the acknowledge byte and the three status bytes back into
                // the locals through the ref parameters.
                BematechDeclaracoes.Bematech_FI_RetornoImpressoraMFD(
                    ref acknowledge, ref st1, ref st2, ref st3
                    );
                // The bytes are handed on in a fixed order: st1 to TratarUltimoAviso, st2 to
                // TratarStatusErro, and st3 to RetornarUltimoErro. If one of these throws, the
                // later ones are not reached. The acknowledge byte is not passed on.
                TratarUltimoAviso(st1);
                TratarStatusErro(st2);
                RetornarUltimoErro(st3);
                // Returning here keeps a positive code from falling through to the table lookup,
                // which holds messages only for negative codes.
                return;
            }
            // If TabelaErrorCode has not run, _tabelaErros is null and this throws
            // NullReferenceException. If it has run, a code missing from the table throws
            // KeyNotFoundException. Either way the caller still gets an exception, but without the
            // table's message.
            throw new Exception(_tabelaErros[codigoRetorno]);
        }
    }
}
