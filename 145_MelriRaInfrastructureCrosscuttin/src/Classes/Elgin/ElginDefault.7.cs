/*
 * Holds helpers for the Elgin fiscal printer that turn library results into printed output.
 * CarregarRetornos fills _tabelaRetornos with the printer's numeric return codes and their
 * Portuguese messages, and AcionarGuilhotina hands the cutter call's result to
 * TratarRetornoDoComando. The rest moves text into an open management report: ProcessarArquivos
 * reads matching .txt files under CaminhoArquivos, and ProcessarConteudo takes text already in
 * memory. Both send that text to ImprimirConteudo, which splits it into lines for
 * ImprimirRelatorioGerencial. LerArquivo returns one file's text instead of printing it, so it is
 * the only helper here that gives data back to its caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using System.Dynamic;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    public partial class ElginDefault : EcfDefault
    {
        /// <summary>
        /// Builds the lookup that turns a numeric return code from the Elgin library into readable
        /// text, with codes from 0 to 213, each listed once. NoInlining here and on the other
        /// helpers stops the JIT from merging the method into its callers, so each one keeps its
        /// own stack frame and shows up by name in stack traces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void CarregarRetornos()
        {
            // Assigning a new dictionary replaces any table the field held before, so calling this
            // again rebuilds it from scratch rather than adding to it. A collection initializer
            // calls Add for each pair, so listing a code twice would throw ArgumentException at
            // run time and no table would be assigned. Entries 209 to 213 hold underscore-joined
            // identifier text instead of spaced sentences, and that text is what a lookup of those
            // codes returns.
            this._tabelaRetornos = new Dictionary<int, string>
                {
                   {0,"COMANDO OK"},
                   {1,"COMANDO INVÁLIDO"},
                   {2,"ERRO DESCONHECIDO"},
                   {3,"NÚMERO DE PARÂMETRO INVÁLIDO"},
                   {4,"TIPO DE PARÂMETRO INVÁLIDO"},
                   {5,"TODAS ALÍQUOTAS JÁ PROGRAMADAS"},
                   {6,"TOTALIZADOR NÃO FISCAL JÁ PROGRAMADO"},
                   {7,"CUPOM FISCAL ABERTO"},
                   {8,"CUPOM FISCAL FECHADO"},
                   {9,"ECF OCUPADO"},
                   {10,"IMPRESSORA EM ERRO"},
                   {11,"IMPRESSORA SEM PAPEL"},
                   {12,"MPRESSORA COM CABEÇA LEVANTADA"},
                   {13,"MPRESSORA OFF LINE"},
                   {14,"ALÍQUOTA NÃO PROGRAMADA"},
                   {15,"TERMINADOR DE STRING FALTANDO"},
                   {16,"ACRÉSCIMO OU DESCONTO MAIOR QUE O TOTAL DO CUPOM FISCAL"},
                   {17,"CUPOM FISCAL SEM ITEM VENDIDO"},
                   {18,"COMANDO NÃO EFETIVADO"},
                   {19,"SEM ESPAÇO PARA NOVAS FORMAS DE PAGAMENTO"},
                   {20,"FORMA DE PAGAMENTO NÃO PROGRAMADA"},
                   {21,"ÍNDICE MAIOR QUE NÚMERO DE FORMA DE PAGAMENTO"},
                   {22,"FORMAS DE PAGAMENTO ENCERRADAS"},
                   {23,"CUPOM NÃO TOTALIZADO"},
                   {24,"COMANDO MAIOR QUE 7Fh (127d)"},
                   {25,"CUPOM FISCAL ABERTO E SEM ÍTEM"},
                   {26,"CANCELAMENTO NÃO IMEDIATAMENTE APÓS"},
                   {27,"CANCELAMENTO JÁ EFETUADO"},
                   {28,"COMPROVANTE DE CRÉDITO OU DÉBITO NÃO PERMITIDO OU JÁ EMITIDO"},
                   {29,"MEIO DE PAGAMENTO NÃO PERMITE TEF"},
                   {30,"SEM COMPROVANTE NÃO FISCAL ABERTO"},
                   {31,"COMPROVANTE DE CRÉDITO OU DÉBITO JÁ ABERTO"},
                   {32,"REIMPRESSÃO NÃO PERMITIDA"},
                   {33,"COMPROVANTE NÃO FISCAL JÁ ABERTO"},
                   {34,"TOTALIZADOR NÃO FISCAL NÃO PROGRAMADO"},
                   {35,"CUPOM NÃO FISCAL SEM ÍTEM VENDIDO"},
                   {36,"ACRÉSCIMO E DESCONTO MAIOR QUE TOTAL CNF"},
                   {37,"MEIO DE PAGAMENTO NÃO INDICADO"},
                   {38,"MEIO DE PAGAMENTO DIFERENTE DO TOTAL DO RECEBIMENTO"},
                   {39,"NÃO PERMITIDO MAIS DE UMA SANGRIA OU SUPRIMENTO"},
                   {40,"RELATÓRIO GERENCIAL JÁ PROGRAMADO"},
                   {41,"RELATÓRIO GERENCIAL NÃO PROGRAMADO"},
                   {42,"RELATÓRIO GERENCIAL NÃO PERMITIDO"},
                   {43,"MFD NÃO INICIALIZADA"},
                   {44,"MFD AUSENTE"},
                   {45,"MFD SEM NÚMERO DE SÉRIE"},
                   {46,"MFD JÁ INICIALIZADA"},
                   {47,"MFD LOTADA"},
                   {48,"CUPOM NÃO FISCAL ABERTO"},
                   {49,"MEMÓRIA FISCAL DESCONECTADA"},
                   {50,"MEMÓRIA FISCAL SEM NÚMERO DE SÉRIE DA MFD"},
                   {51,"MEMÓRIA FISCAL LOTADA"},
                   {52,"DATA INICIAL INVÁLIDA"},
                   {53,"DATA FINAL INVÁLIDA"},
                   {54,"CONTADOR DE REDUÇÃO Z INICIAL INVÁLIDO"},
                   {55,"CONTADOR DE REDUÇÃO Z FINAL INVÁLIDO"},
                   {56,"ERRO DE ALOCAÇÃO"},
                   {57,"DADOS DO RTC INCORRETOS"},
                   {58,"DATA ANTERIOR AO ÚLTIMO DOCUMENTO EMITIDO"},
                   {59,"FORA DE INTERVENÇÃO TÉCNICA"},
                   {60,"EM INTERVENÇÃO TÉCNICA"},
                   {61,"ERRO NA MEMÓRIA DE TRABALHO"},
                   {62,"JÁ HOUVE MOVIMENTO NO DIA"},
                   {63,"BLOQUEIO POR RZ"},
                   {64,"FORMA DE PAGAMENTO ABERTA"},
                   {65,"AGUARDANDO PRIMEIRO PROPRIETÁRIO"},
                   {66,"AGUARDANDO RZ"},
                   {67,"ECF OU LOJA IGUAL A ZERO"},
                   {68,"CUPOM ADICIONAL NÃO PERMITIDO"},
                   {69,"DESCONTO MAIOR QUE TOTAL VENDIDO EM ICMS"},
                   {70,"RECEBIMENTO NÃO FISCAL NULO NÃO PERMITIDO"},
                   {71,"ACRÉSCIMO OU DESCONTO MAIOR QUE TOTAL NÃO FISCAL"},
                   {72,"MEMÓRIA FISCAL LOTADA PARA NOVO CARTUCHO"},
                   {73,"ERRO DE GRAVAÇÃO NA MF"},
                   {74,"ERRO DE GRAVAÇÃO NA MFD"},
                   {75,"DADOS DO RTC ANTERIORES AO ÚLTIMO DOC ARMAZENADO"},
                   {76,"MEMÓRIA FISCAL SEM ESPAÇO PARA GRAVAR LEITURAS DA MFD"},
                   {77,"MEMÓRIA FISCAL SEM ESPAÇO PARA GRAVAR VERSAO DO SB"},
                   {78,"DESCRIÇÃO IGUAL A DEFAULT NÃO PERMITIDO"},
                   {79,"EXTRAPOLADO NÚMERO DE REPETIÇÕES PERMITIDAS"},
                   {80,"SEGUNDA VIA DO COMPROVANTE DE CRÉDITO OU DÉBITO NÃO PERMITIDO"},
                   {81,"PARCELAMENTO FORA DA SEQUÊNCIA"},
                   {82,"COMPROVANTE DE CRÉDITO OU DÉBITO ABERTO"},
                   {83,"TEXTO COM SEQUÊNCIA DE ESC INVÁLIDA"},
                   {84,"TEXTO COM SEQUÊNCIA DE ESC INCOMPLETA"},
                   {85,"VENDA COM VALOR NULO"},
                   {86,"ESTORNO DE VALOR NULO"},
                   {87,"FORMA DE PAGAMENTO DIFERENTE DO TOTAL DA SANGRIA"},
                   {88,"REDUÇÃO NÃO PERMITIDA EM INTERVENÇÃO TÉCNICA"},
                   {89,"AGUARDANDO RZ PARA ENTRADA EM INTERVENÇÃO TÉCNICA"},
                   {90,"FORMA DE PAGAMENTO COM VALOR NULO NÃO PERMITIDO"},
                   {91,"ACRÉSCIMO E DESCONTO MAIOR QUE VALOR DO ÍTEM"},
                   {92,"AUTENTICAÇÃO NÃO PERMITIDA"},
                   {93,"TIMEOUT NA VALIDAÇÃO"},
                   {94,"COMANDO NÃO EXECUTADO EM IMPRESSORA BILHETE DE PASSAGEM"},
                   {95,"COMANDO NÃO EXECUTADO EM IMPRESSORA DE CUPOM FISCAL"},
                   {96,"CUPOM NÃO FISCAL FECHADO"},
                   {97,"PARÂMETRO NÃO ASCII EM CAMPO ASCII"},
                   {98,"PARÂMETRO NÃO ASCII NUMÉRICO EM CAMPO ASCII NUMÉRICO"},
                   {99,"TIPO DE TRANSPORTE INVÁLIDO"},
                   {100,"DATA E HORA INVÁLIDA"},
                   {101,"SEM RELATÓRIO GERENCIAL OU COMPROVANTE DE CRÉDITO OU DÉBITO ABERTO"},
                   {102,"NÚMERO DO TOTALIZADOR NÃO FISCAL INVÁLIDO"},
                   {103,"PARÂMETRO DE ACRÉSCIMO OU DESCONTO INVÁLIDO"},
                   {104,"ACRÉSCIMO OU DESCONTO EM SANGRIA OU SUPRIMENTO NÃO PERMITIDO"},
                   {105,"NÚMERO DO RELATÓRIO GERENCIAL INVÁLIDO"},
                   {106,"FORMA DE PAGAMENTO ORIGEM NÃO PROGRAMADA"},
                   {107,"FORMA DE PAGAMENTO DESTINO NÃO PROGRAMADA"},
                   {108,"ESTORNO MAIOR QUE FORMA PAGAMENTO"},
                   {109,"CARACTER NUMÉRICO NA CODIFICAÇÃO GT NÃO PERMITIDO"},
                   {110,"ERRO NA INICIALIZAÇÃO DA MF"},
                   {111,"NOME DO TOTALIZADOR EM BRANCO NÃO PERMITIDO"},
                   {112,"DATA E HORA ANTERIORES AO ÚLTIMO DOC ARMAZENADO"},
                   {113,"PARÂMETRO DE ACRÉSCIMO OU DESCONTO INVÁLIDO"},
                   {114,"ÍTEM ANTERIOR AOS TREZENTOS ÚLTIMOS"},
                   {115,"ÍTEM NÃO EXISTE OU JÁ CANCELADO"},
                   {116,"CÓDIGO COM ESPAÇOS NÃO PERMITIDO"},
                   {117,"DESCRICAO SEM CARACTER ALFABÉTICO NÃO PERMITIDO"},
                   {118,"ACRÉSCIMO MAIOR QUE VALOR DO ÍTEM"},
                   {119,"DESCONTO MAIOR QUE VALOR DO ÍTEM"},
                   {120,"DESCONTO EM ISS NÃO PERMITIDO"},
                   {121,"ACRÉSCIMO EM ÍTEM JÁ EFETUADO"},
                   {122,"DESCONTO EM ÍTEM JÁ EFETUADO"},
                   {123,"ERRO NA MEMÓRIA FISCAL CHAMAR CREDENCIADO"},
                   {124,"AGUARDANDO GRAVAÇÃO NA MEMÓRIA FISCAL"},
                   {125,"CARACTER REPETIDO NA CODIFICAÇÃO DO GT"},
                   {126,"VERSÃO JÁ GRAVADA NA MEMÓRIA FISCAL"},
                   {127,"ESTOURO DE CAPACIDADE NO CHEQUE"},
                   {128,"TIMEOUT NA LEITURA DO CHEQUE"},
                   {129,"MÊS INVÁLIDO"},
                   {130,"COORDENADA INVÁLIDA"},
                   {131,"SOBREPOSIÇÃO DE TEXTO"},
                   {132,"SOBREPOSIÇÃO DE TEXTO NO VALOR"},
                   {133,"SOBREPOSIÇÃO DE TEXTO NO EXTENSO"},
                   {134,"SOBREPOSIÇÃO DE TEXTO NO FAVORECIDO"},
                   {135,"SOBREPOSIÇÃO DE TEXTO NA LOCALIDADE"},
                   {136,"SOBREPOSIÇÃO DE TEXTO NO OPCIONAL"},
                   {137,"SOBREPOSIÇÃO DE TEXTO NO DIA"},
                   {138,"SOBREPOSIÇÃO DE TEXTO NO MÊS"},
                   {139,"SOBREPOSIÇÃO DE TEXTO NO ANO"},
                   {140,"USANDO MFD DE OUTRO ECF"},
                   {141,"PRIMEIRO DADO DIFERENTE DE ESC OU 1C"},
                   {142,"NÃO PERMITIDO ALTERAR SEM INTERVENÇÃO TÉCNICA"},
                   {143,"DADOS DA ÚLTIMA RZ CORROMPIDOS"},
                   {144,"COMANDO NÃO PERMITIDO NO MODO INICIALIZAÇÃO"},
                   {145,"AGUARDANDO ACERTO DE RELÓGIO"},
                   {146,"MFD JÁ INICIALIZADA PARA OUTRA MF"},
                   {147,"AGUARDANDO ACERTO DO RELÓGIO OU DESBLOQUEIO PELO TECLADO"},
                   {148,"VALOR FORMA DE PAGAMENTO MAIOR QUE MÁXIMO PERMITIDO"},
                   {149,"RAZÃO SOCIAL EM BRANCO"},
                   {150,"NOME DE FANTASIA EM BRANCO"},
                   {151,"ENDEREÇO EM BRANCO"},
                   {152,"ESTORNO DE CDC NÃO PERMITIDO"},
                   {153,"DADOS DO PROPRIETÁRIO IGUAIS AO ATUAL"},
                   {154,"ESTORNO DE FORMA DE PAGAMENTO NÃO PERMITIDO"},
                   {155,"DESCRIÇÃO FORMA DE PAGAMENTO IGUAL JÁ PROGRAMADA"},
                   {156,"ACERTO DE HORÁRIO DE VERÃO SÓ IMEDIATAMENTE APÓS RZ"},
                   {157,"IT NÃO PERMITIDA MF RESERVADA PARA RZ"},
                   {158,"SENHA CNPJ INVÁLIDA"},
                   {159,"TIMEOUT NA INICIALIZAÇÃO DA NOVA MF"},
                   {160,"NÃO ENCONTRADO DADOS NA MFD"},
                   {161,"SANGRIA OU SUPRIMENTO DEVEM SER ÚNICOS NO CNF"},
                   {162,"ÍNDICE DA FORMA DE PAGAMENTO NULO NÃO PERMITIDO"},
                   {163,"UF DESTINO INVÁLIDA"},
                   {164,"TIPO DE TRANSPORTE INCOMPATÍVEL COM UF DESTINO"},
                   {165,"DESCRIÇÃO DO PRIMEIRO ÍTEM DO BILHETE DE PASSAGEM DIFERENTE DE 'TARIFA'"},
                   {166,"AGUARDANDO IMPRESSÃO DE CHEQUE OU AUTENTICAÇÃO"},
                   {167,"NÃO PERMITIDO PROGRAMAÇAO CNPJ IE COM ESPAÇOS EM BRANCO"},
                   {168,"NÃO PERMITIDO PROGRAMAÇÃO UF COM ESPAÇOS EM BRANCO"},
                   {169,"NÚMERO DE IMPRESSÕES DA FITA DETALHE NESTA INTERVENÇÃO TÉCNICA ESGOTADO"},
                   {170,"CF JÁ SUBTOTALIZADO"},
                   {171,"CUPOM NÃO SUBTOTALIZADO"},
                   {172,"ACRÉSCIMO EM SUBTOTAL JÁ EFETUADO"},
                   {173,"DESCONTO EM SUBTOTAL JÁ EFETUADO"},
                   {174,"ACRÉSCIMO NULO NÃO PERMITIDO"},
                   {175,"DESCONTO NULO NÃO PERMITIDO"},
                   {176,"CANCELAMENTO DE ACRÉSCIMO OU DESCONTO EM SUBTOTAL NÃO PERMITIDO"},
                   {177,"DATA INVÁLIDA"},
                   {178,"VALOR DO CHEQUE NULO NÃO PERMITIDO"},
                   {179,"VALOR DO CHEQUE INVÁLIDO"},
                   {180,"CHEQUE SEM LOCALIDADE NÃO PERMITIDO"},
                   {181,"CANCELAMENTO ACRÉSCIMO EM ÍTEM NÃO PERMITIDO"},
                   {182,"CANCELAMENTO DESCONTO EM ÍTEM NÃO PERMITIDO"},
                   {183,"NÚMERO MÁXIMO DE ÍTENS ATINGIDO"},
                   {184,"NÚMERO DE ÍTEM NULO NÃO PERMITIDO"},
                   {185,"MAIS QUE DUAS ALÍQUOTAS DIFERENTES NO BILHETE DE PASSAGEM NÃO PERMITIDO"},
                   {186,"ACRÉSCIMO OU DESCONTO EM ITEM NÃO PERMITIDO"},
                   {187,"CANCELAMENTO DE ACRÉSCIMO OU DESCONTO EM ITEM NÃO PERMITIDO"},
                   {188,"CLICHE JÁ IMPRESSO"},
                   {189,"TEXTO OPCIONAL DO CHEQUE EXCEDEU O MÁXIMO PERMITIDO"},
                   {190,"IMPRESSÃO AUTOMÁTICA NO VERSO NÃO PERMITIDO NESTE EQUIPAMENTO"},
                   {191,"TIMEOUT NA INSERÇÃO DO CHEQUE"},
                   {192,"OVERFLOW NA CAPACIDADE DE TEXTO DO COMPROVANTE DE CRÉDITO OU DÉBITO"},
                   {193,"PROGRAMAÇÃO DE ESPAÇOS ENTRE CUPONS MENOR QUE O MÍNIMO PERMITIDO"},
                   {194,"EQUIPAMENTO NÃO POSSUI LEITOR DE CHEQUE"},
                   {195,"PROGRAMAÇÃO DE ALÍQUOTA COM VALOR NULO NÃO PERMITIDO"},
                   {196,"PARÂMETRO BAUD RATE INVÁLIDO"},
                   {197,"CONFIGURAÇÃO PERMITIDA SOMENTE PELA PORTA DOS FISCO"},
                   {198,"VALOR TOTAL DO ITEM EXCEDE 11 DÍGITOS"},
                   {199,"PROGRAMAÇÃO DA MOEDA COM ESPAÇOS EM BRACO NÃO PERMITIDO"},
                   {200,"CASAS DECIMAIS DEVEM SER PROGRAMADAS COM 2 OU 3"},
                   {201,"NÃO PERMITE CADASTRAR USUÁRIOS DIFERENTES NA MESMA MFD"},
                   {202,"IDENTIFICAÇÃO DO CONSUMIDOR NÃO PERMITIDA PARA SANGRIA OU SUPRIMENTO"},
                   {203,"CASAS DECIMAIS EM QUANTIDADE MAIOR DO QUE A PERMITIDA"},
                   {204,"CASAS DECIMAIS DO UNITÁRIO MAIOR DO QUE O PERMITIDA"},
                   {205,"POSIÇÃO RESERVADA PARA ICMS"},
                   {206,"POSIÇÃO RESERVADA PARA ISS"},
                   {207,"TODAS AS ALÍQUOTAS COM A MESMA VINCULAÇÃO NÃO PERMITIDO"},
                   {208,"DATA DE EMBARQUE ANTERIOR A DATA DE EMISSÃO"},
                   {209,"RETORNO_ALIQUOTA_DE_ISS_NAO_PERMITIDO_SEM_INSCRICAO_MUNICIPAL"},
                   {210,"RETORNO_PACOTE_CLICHE_FORA_DA_SEQUENCIA"},
                   {211,"RETORNO_ESPACO_PARA_PARA_ARMAZENAMENTO_CLICHE_ESGOTADO"},
                   {212,"RETORNO_CLICHE_GRAFICO_NAO_DISPONIVEL_PARA_CONFIRMACAO"},
                   {213,"RETORNO_CRC_DO_CLICHE_GRAFICO_DIFERENTE_DO_INFORMADO"},

                };
        }

        /// <summary>
        /// Aciona a guilhotina da impressora
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void AcionarGuilhotina()
        {
            // Asks the library for the cut kind named CorteParcialFimDocumento and keeps the
            // integer it returns. No check happens here: the value goes unchanged to the next
            // line, so any reaction to a failed cut happens inside TratarRetornoDoComando.
            Int32 intFuncao = ElginDeclaracoes.Elgin_AcionaGuilhotinaMFD(TipoAcionamentoGuilhotinaMFD.CorteParcialFimDocumento);
            // Passing the raw result on keeps the handling of return codes in one shared place for
            // every printer command, instead of each helper reading the code itself.
            this.TratarRetornoDoComando(intFuncao);
        }

        /// <summary>
        /// Prints a text the library wrote, one report line per line of the text, in the
        /// management report that is open.
        /// </summary>
        private void ImprimirConteudo(String pConteudo)
        {
            // "\r\n" is listed before "\n" so a Windows line break counts as one separator and no
            // stray "\r" is left at the end of a line. StringSplitOptions.None keeps empty pieces.
            // For example, "A\r\n\r\nB\n" gives ["A", "", "B", ""], so blank lines and a trailing
            // empty line all reach the report. An empty string gives one empty line. A lone "\r"
            // is not a separator, so Mac-style text stays on one line. A null argument throws
            // NullReferenceException here, which is why ProcessarConteudo checks for null first.
            ImprimirRelatorioGerencial(pConteudo.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));
        }

        /// <summary>
        /// Lê o conteúdo do primeiro arquivo texto gerado com o nome informado
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private String LerArquivo(String pNomeArquivo)
        {
            // The pattern matches any name that starts with pNomeArquivo and ends in .txt. For
            // example, "MFD" matches "MFD.txt" and "MFD_0001.txt". GetFiles does not promise any
            // order, so with several matches "first" is whichever one the file system lists first.
            // With a three-character extension in the pattern, Windows also matches longer
            // extensions that start with .txt. If CaminhoArquivos does not exist, GetFiles throws
            // DirectoryNotFoundException, and this method does not catch it.
            FileInfo strArquivo = new DirectoryInfo(this.CaminhoArquivos).GetFiles(pNomeArquivo + "*.txt").FirstOrDefault();
            
            // When no file matches, FirstOrDefault gives null, the ?. stops before OpenText, and
            // ?? turns the result into String.Empty. Callers therefore cannot tell a missing file
            // from an empty one. ReadToEnd reads with the reader's default encoding detection,
            // which is UTF-8 unless the file starts with a byte order mark.
            return strArquivo?.OpenText().ReadToEnd() ?? String.Empty;
        }

        /// <summary>
        /// Passes the full contents of every text file whose name starts with the given name to
        /// ImprimirConteudo, one call per file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void ProcessarArquivos(String pNomeArquivo)
        {
            // Uses the same name-prefix pattern as LerArquivo, but keeps every match instead of
            // only the first. The same rules apply: a missing CaminhoArquivos directory throws,
            // and the order of the array is whatever the file system returns.
            FileInfo[] objArquivos = new DirectoryInfo(this.CaminhoArquivos).GetFiles(pNomeArquivo + "*.txt");

            // With no matching files the array is empty, the loop body never runs, and nothing is
            // printed or reported. Files are printed one after another in array order, so several
            // prefixed files, such as numbered parts, appear in the report in the listing order
            // rather than in a sorted order.
            for (int intCont = 0; intCont < objArquivos.Length; intCont++)
            {
                // Each file goes through its own call, so line splitting never crosses a file
                // boundary. For example, a file ending "X\n" followed by a file starting "Y"
                // prints "X", an empty line, then "Y", because the trailing empty piece of the
                // first file is kept. An empty file still produces one empty report line, since
                // ReadToEnd returns an empty string, never null, and the split keeps it.
                ImprimirConteudo(objArquivos[intCont].OpenText().ReadToEnd());
            }
        }

        /// <summary>
        /// Counterpart of ProcessarArquivos for text that is already in memory, such as a string
        /// returned by LerArquivo. Its guard makes a missing read harmless. Because LerArquivo
        /// returns String.Empty when no file matches, passing that result straight here prints
        /// nothing instead of one blank report line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void ProcessarConteudo(String pConteudo)
        {
            // Null and empty text are both skipped, so ImprimirConteudo is only called with
            // content that has at least one character. Whitespace-only text still passes.
            if (!string.IsNullOrEmpty(pConteudo))
            {
                // The whole string is printed in one call, so all of its lines go to the same
                // ImprimirRelatorioGerencial call, in order.
                ImprimirConteudo(pConteudo);
            }
        }
    }
}
