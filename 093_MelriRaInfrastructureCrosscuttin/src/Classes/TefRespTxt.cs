/*
 * Turns the lines of a text-file TEF response into the typed properties of TefResp.
 * ConteudoToProperty walks every line of Conteudo once and switches on the field number that
 * Conteudo.Linha returns. A later line overwrites an earlier one, and several cases use values set
 * by earlier lines (ValorTotal, Saque, ValorOriginal, PrimeiraViaReduzida, QtdLinhasComprovante),
 * so line order matters. After the loop it splits the receipt lines between the two copies, fills
 * in StatusConfirmacao, builds Parcelas by reading fields 19 to 21 directly, and infers Credito,
 * Debito and TipoOperacao from TipoTransacao. TipoGerenciadorPadrao must be set before parsing
 * because several cases branch on it.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using System;
using System.IO;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public class TefRespTxt : TefResp
    {
        /// <summary>
        /// True when Trailer, taken from field 999, holds any text other than whitespace.
        /// </summary>
        public bool TrailerOk
        {
            get { return GetTrailerOk(); }
        }

        private bool GetTrailerOk()
        {
            if (string.IsNullOrWhiteSpace(Trailer))
                return false;

            return true;
        }

        /// <summary>
        /// Approved when StatusTransacao converts to the integer 0, for example "0" or "00".
        /// Convert.ToInt32 throws on an empty string or on P1, and the catch turns that into -1. P1
        /// is accepted after LimparEspacos and upper-casing, so "p1" passes as well.
        /// </summary>
        public override bool GetTransacaoAprovada()
        {
            int status;
            try
            {
                status = Convert.ToInt32(StatusTransacao);
            }
            catch
            {
                status = -1;
            }

            return status == 0 || HelperString.LimparEspacos(StatusTransacao).ToUpper() == "P1";
        }



        public override void ConteudoToProperty()
        {
            // Reset because field 23 adds a time of day to whatever value is already here. Without
            // the reset, a response that has no field 22 would add its time to a date left over
            // from an earlier parse.
            DataHoraTransacaoComprovante = new DateTime(0);

            // Holds a second receipt line count, taken from a later field 28 once
            // QtdLinhasComprovante is already set. The code after the loop uses it to split the
            // receipt lines between the two copies.
            var QtdLinhasComprovanteAux = 0;

            ImagemComprovante1AVia.Clear();
            ImagemComprovante2AVia.Clear();

            // Only records that some field 19 line exists. The installments are built after the
            // loop.
            var leuQtdParcelas = false;

            foreach (var msg in Conteudo.Conteudo)
            {
                var linha = Conteudo.Linha(msg);
                switch (linha.Identificacao)
                {
                    case 0:
                        // The test ignores case, so qrc or QRC sets TipoCarteiraDigital to pix.
                        // IsCarteiraDigital, however, compares Cabecalho with QRC exactly.
                        if (linha.Informacao.AsString.ToLower() == "qrc")
                        {
                            TipoCarteiraDigital = "pix";
                        }
                        Cabecalho = linha.Informacao.AsString;
                        break;
                    case 1:
                        Id = linha.Informacao.AsInteger;
                        break;
                    case 2:
                        DocumentoVinculado = linha.Informacao.AsString;
                        break;
                    case 3:
                        ValorTotal = linha.Informacao.AsDecimal;
                        break;
                    case 4:
                        Moeda = linha.Informacao.AsInteger;
                        break;
                    case 5:
                        Cmc7 = linha.Informacao.AsString;
                        break;
                    case 6:
                        // PadLeft(1) turns an empty value into a single space so that [0] cannot
                        // throw. The value "" gives ' ', and "F" gives 'F'.
                        TipoPessoa = linha.Informacao.AsString.PadLeft(1)[0];
                        break;
                    case 7:
                        DocumentoPessoa = linha.Informacao.AsString;
                        break;
                    case 8:
                        DataCheque = linha.Informacao.AsDate;
                        break;
                    case 9:
                        StatusTransacao = linha.Informacao.AsString;
                        break;
                    case 10:
                        if (linha.Sequencia == 0)
                            Rede = HelperString.LimparEspacos(linha.Informacao.AsString);
                        // With Sitef, sequence 4 gives the start of the card number and sequence 5
                        // its end. For example, "123456" followed by "7890" gives
                        // "123456******7890". This only works when sequence 4 comes before
                        // sequence 5, and a field 740 line later overwrites NumeroCartao.
                        if (TipoGerenciadorPadrao == TefTipo.GerenciadorPadrao.Sitef)
                        {
                            if (linha.Sequencia == 4)
                                NumeroCartao = string.Format("{0}******", linha.Informacao.AsString);
                            if (linha.Sequencia == 5)
                                NumeroCartao += linha.Informacao.AsString;
                        }

                        break;
                    case 11:
                        TipoTransacao = linha.Informacao.AsInteger;

                        // For Dial, transaction type 2 sets FormaPagamento to "8", which makes
                        // IsCarteiraDigital true.
                        if(TipoGerenciadorPadrao== TefTipo.GerenciadorPadrao.Dial && linha.Informacao.AsInteger==2)
                            FormaPagamento = "8";
                        break;
                    case 12:
                        Nsu = linha.Informacao.AsString;
                        break;
                    case 13:
                        CodigoAutorizacaoTransacao = linha.Informacao.AsString;
                        break;
                    case 14:
                        NumeroLoteTransacao = linha.Informacao.AsInteger;
                        break;
                    case 15:
                        DataHoraTransacaoHost = linha.Informacao.AsDateTime;
                        break;
                    case 16:
                        DataHoraTransacaoLocal = linha.Informacao.AsDateTime;
                        break;
                    case 17:
                        TipoParcelamento = linha.Informacao.AsInteger;
                        // 0 maps to Loja, 1 to Adm and any other value to Nenhum. For
                        // TipoTransacao 40, the switch after the loop overrides this with Adm.
                        switch (TipoParcelamento)
                        {
                            case 0:
                                ParceladoPor = TefTipo.RespParceladoPor.Loja;
                                break;

                            case 1:
                                ParceladoPor = TefTipo.RespParceladoPor.Adm;
                                break;
                            default:
                                ParceladoPor = TefTipo.RespParceladoPor.Nenhum;
                                break;
                        }
                        break;
                    case 18:
                        QtdParcelas = linha.Informacao.AsInteger;
                        break;
                    case 19:
                        leuQtdParcelas = true;
                        break;
                    case 22:
                        // The date of the receipt; field 23 then adds the time of day.
                        DataHoraTransacaoComprovante = linha.Informacao.AsDate.Date;
                        break;
                    case 23:
                        // Adds only hours, minutes and seconds to the date from field 22. If field
                        // 23 comes before field 22, the time is lost, because field 22 assigns the
                        // date again.
                        var tmpHora = linha.Informacao.AsTime;

                        DataHoraTransacaoComprovante = DataHoraTransacaoComprovante.Add(new TimeSpan(tmpHora.Hour, tmpHora.Minute, tmpHora.Second));
                        break;
                    case 24:
                        DataPreDatado = linha.Informacao.AsDate;
                        break;
                    case 25:
                        NsuTransacaoCancelada = linha.Informacao.AsString;
                        break;
                    case 26:
                        DataHoraTransacaoCancelada = linha.Informacao.AsDateTime;
                        break;
                    case 27:
                        Finalizacao = linha.Informacao.AsString;
                        break;
                    case 28:
                        // Each field 28 empties both receipt copies. The first one sets
                        // QtdLinhasComprovante, and a later one, seen while that count is above 0,
                        // goes into QtdLinhasComprovanteAux. This depends on the count starting at
                        // 0, which LerArquivo ensures through Limpar and Assign does not.
                        ImagemComprovante1AVia.Clear();
                        ImagemComprovante2AVia.Clear();
                        if (QtdLinhasComprovante > 0)
                            QtdLinhasComprovanteAux = linha.Informacao.AsInteger;
                        else
                            QtdLinhasComprovante = linha.Informacao.AsInteger;


                        break;
                    case 29:
                        // Field 29 lines go into the first copy with their surrounding quotes
                        // removed.
                        ImagemComprovante1AVia.Add(AjustarLinhaImagemComprovante(linha.Informacao.AsString));
                        break;
                    case 30:
                        TextoEspecialOperador = linha.Informacao.AsString;
                        break;
                    case 31:
                        TextoEspecialCliente = linha.Informacao.AsString;
                        break;
                    case 32:
                        Autenticacao = linha.Informacao.AsString;
                        break;
                    case 33:
                        Banco = linha.Informacao.AsString;
                        break;
                    case 34:
                        Agencia = linha.Informacao.AsString;
                        break;
                    case 35:
                        AgenciaDc = linha.Informacao.AsString;
                        break;
                    case 36:
                        Conta = linha.Informacao.AsString;
                        break;
                    case 37:
                        ContaDc = linha.Informacao.AsString;
                        break;
                    case 38:
                        Cheque = linha.Informacao.AsString;
                        break;
                    case 39:
                        ChequeDc = linha.Informacao.AsString;
                        break;
                    case 40:
                        NomeAdministradora = linha.Informacao.AsString;
                        break;
                    case 41:
                        // Fields 41 and 53 both set PspPagador, and fields 43 and 60 both set
                        // EndToEnd; the last line of the pair wins.
                        PspPagador = linha.Informacao.AsString;
                        break;
                    case 43:
                        EndToEnd = linha.Informacao.AsString;
                        break;
                    case 53:
                        PspPagador = linha.Informacao.AsString;
                        break;
                    case 60:
                        EndToEnd = linha.Informacao.AsString;
                        break;
                    case 200:
                        // Adds the cash withdrawal into ValorTotal, which must already come from
                        // field 3. For example, 100 plus a withdrawal of 20 gives 120.
                        Saque = linha.Informacao.AsDecimal;
                        ValorTotal += Saque;
                        break;
                    case 210:
                        // Sequence 81 carries the amount actually charged, without the withdrawal.
                        // With a total of 120, a withdrawal of 20 and a value of 90, Desconto
                        // becomes 10 and ValorTotal becomes 110.
                        if (linha.Sequencia == 81)
                        {
                            Desconto = ValorTotal - Saque - (linha.Informacao.AsDecimal);
                            ValorTotal -= Desconto;
                        }
                        break;
                    // RECEBIMENTO PIX INICIO
                    case 504:
                        TipoCarteiraDigital = linha.Informacao.AsString;
                        // Every sequence sets TipoCarteiraDigital, but only sequence 1 with pix,
                        // in any case, sets FormaPagamento to "8".
                        if (linha.Sequencia == 1 && linha.Informacao.AsString.ToLower() == "pix")
                            FormaPagamento = "8";
                        break;
                    // RECEBIMENTO PIX FIM
                    case 521:
                        // For GetCard, replaces the authorization code only when field 13 held the
                        // literal XXXXXX, which requires field 13 to come before this line.
                        if (TipoGerenciadorPadrao == TefTipo.GerenciadorPadrao.GetCard
                        && CodigoAutorizacaoTransacao.Equals("XXXXXX"))
                        {
                            CodigoAutorizacaoTransacao = linha.Informacao.AsString;
                        }
                        break;
                    case 602:
                        NumeroAutorizacao = linha.Informacao.AsInteger;
                        break;
                    case 707:
                        ValorOriginal = linha.Informacao.AsDecimal;
                        break;
                    case 708:
                        // Fields 708 and 709 set Saque and Desconto directly; unlike fields 200
                        // and 210, they leave ValorTotal unchanged.
                        Saque = linha.Informacao.AsDecimal;
                        break;
                    case 709:
                        Desconto = linha.Informacao.AsDecimal;
                        break;
                    case 710:
                        // A value above 1 marks a reduced first copy. The lines collected so far
                        // move to the second copy, the first copy is emptied for the field 711
                        // lines that follow, and the count takes this value.
                        if (linha.Informacao.AsInteger > 1)
                        {
                            PrimeiraViaReduzida = true;

                            ImagemComprovante2AVia.Clear();

                            foreach (string imagemComprovante in ImagemComprovante1AVia)
                            {
                                ImagemComprovante2AVia.Add(imagemComprovante);
                            }

                            ImagemComprovante1AVia.Clear();
                            QtdLinhasComprovante = linha.Informacao.AsInteger;
                        }
                        break;
                    case 711:
                        // For Cappta, GetCard and Elgin, an empty 711-001 line turns the reduced
                        // first copy off again, which lets fields 712 and 713 take effect. The
                        // test compares the raw line text with exactly two forms.
                        if (TipoGerenciadorPadrao == TefTipo.GerenciadorPadrao.Cappta
                            || TipoGerenciadorPadrao == TefTipo.GerenciadorPadrao.GetCard
                            || TipoGerenciadorPadrao == TefTipo.GerenciadorPadrao.Elgin)
                        {
                            if (PrimeiraViaReduzida)
                            {
                                if (linha.Linha == "711-001 = \"\"" || linha.Linha == "711-001 =   ")
                                {
                                    PrimeiraViaReduzida = false;
                                }
                            }
                        }

                        // Every field 711 line is appended to the first copy, the empty one
                        // included.
                        ImagemComprovante1AVia.Add(AjustarLinhaImagemComprovante(linha.Informacao.AsString));
                        break;
                    case 712:
                        // Copies the current first copy into the second. A positive count then
                        // empties the first copy for the field 713 lines and resets
                        // QtdLinhasComprovanteAux, so the split after the loop only runs if a
                        // later field 28 sets that value again.
                        if (!PrimeiraViaReduzida)
                        {
                            ImagemComprovante2AVia.Clear();

                            foreach (string imagemComprovante in ImagemComprovante1AVia)
                            {
                                ImagemComprovante2AVia.Add(imagemComprovante);
                            }
                            if (linha.Informacao.AsInteger > 0)
                            {
                                QtdLinhasComprovanteAux = 0;
                                ImagemComprovante1AVia.Clear();
                                QtdLinhasComprovante = linha.Informacao.AsInteger;
                            }

                        }
                        break;
                    case 713:
                        if (!PrimeiraViaReduzida)
                        {
                            ImagemComprovante1AVia.Add(AjustarLinhaImagemComprovante(linha.Informacao.AsString));
                        }
                        break;
                    case 714:
                        // A non-zero value empties the second copy so that the field 715 lines
                        // rebuild it, and it also cancels the split after the loop.
                        if (linha.Informacao.AsInteger != 0)
                        {
                            QtdLinhasComprovanteAux = 0;
                            ImagemComprovante2AVia.Clear();
                        }

                        break;
                    case 715:
                        ImagemComprovante2AVia.Add(AjustarLinhaImagemComprovante(linha.Informacao.AsString));
                        break;
                    case 729:
                        StatusConfirmacao = linha.Informacao.AsInteger;
                        break;
                    case 731:
                        // The value 1 means credit and 2 means debit. Any other value leaves both
                        // false, and then the inference after the loop from TipoTransacao applies.
                        Credito = linha.Informacao.AsInteger == 1;
                        Debito = linha.Informacao.AsInteger == 2;
                        break;
                    // Dados da resposta do TEF
                    case 740:
                        NumeroCartao = linha.Informacao.AsString;
                        break;
                    case 741:
                        NomeCliente = linha.Informacao.AsString;
                        break;
                    case 742:
                        TipoCarteiraDigital = linha.Informacao.AsString;
                        if(linha.Sequencia==0 && linha.Informacao.AsString.ToLower() == "pix")
                            FormaPagamento = "8";
                        break;
                    case 744:
                        // Compares the final value with ValorOriginal from field 707. With an
                        // original value of 100, a final value of 105 gives an Acrescimo of 5,
                        // while 95 adds 5 to any Desconto already set.
                        var acrescimo = linha.Informacao.AsDecimal - ValorOriginal;
                        if (acrescimo >= decimal.Zero)
                        {
                            Acrescimo = acrescimo;
                        }
                        else
                        {
                            Desconto += (acrescimo * decimal.MinusOne);
                        }
                        break;
                    case 749:
                        FormaPagamento = linha.Informacao.AsString;
                        break;

                    case 899:
                        // Restores the control values that the Gravar methods wrote. Sequences
                        // other than 1 to 3 are ignored.
                        switch (linha.Sequencia)
                        {
                            case 1:
                                SetarCnfEnviado(linha.Informacao.AsString);
                                break;

                            case 2:
                                SetarIndiceEspeciePagamentoEcf(linha.Informacao.AsString);
                                break;

                            case 3:
                                SetarOrdemPagamento(linha.Informacao.AsInteger);
                                break;
                        }
                        break;
                    case 999:
                        Trailer = linha.Informacao.AsString;
                        break;

                }
            }

            // When both counts are positive and differ, the first QtdLinhasComprovanteAux lines
            // stay in the first copy and the rest replace the second copy. With an Aux count of 15
            // and 55 collected lines, 15 stay and 40 move. Take and Skip tolerate shorter lists.
            if (QtdLinhasComprovante > 0 && QtdLinhasComprovanteAux > 0)
            {
                GravarLog($"Qtde linhas comprovante: {QtdLinhasComprovante} Qtde linhas comprovante primeira via: {QtdLinhasComprovanteAux}");
                if (QtdLinhasComprovante != QtdLinhasComprovanteAux)
                {
                    var comp = new System.Collections.Generic.List<string>();
                    comp.AddRange(ImagemComprovante1AVia);
                    ImagemComprovante1AVia.Clear();
                    foreach (var linha in System.Linq.Enumerable.Take(comp, QtdLinhasComprovanteAux))
                    {
                        ImagemComprovante1AVia.Add(linha);
                    }
                    ImagemComprovante2AVia.Clear();
                    foreach (var linha in System.Linq.Enumerable.Skip(comp, QtdLinhasComprovanteAux))
                    {
                        ImagemComprovante2AVia.Add(linha);
                    }
                }
            }

            // When field 729 is missing or 0, the value becomes 2 if a receipt line count was read
            // and 1 otherwise.
            if (StatusConfirmacao == 0)
                StatusConfirmacao = QtdLinhasComprovante > 0 ? 2 : 1;


            Parcelas.Clear();
            // Installments are built only when a field 19 line was seen. Sequences 0 to
            // QtdParcelas−1 are read from fields 19, 20 and 21, so a QtdParcelas of 3 reads
            // sequences 0, 1 and 2; without field 18 the count is 0 and no installments are built.
            if (leuQtdParcelas)
            {
                for (var i = 0; i < QtdParcelas; i++)
                {
                    var parcela = new TefRespParcela
                    {
                        Vencimento = LerInformacao(19, i).AsDate,
                        Valor = LerInformacao(20, i).AsDecimal,
                        Nsu = LerInformacao(21, i).AsString
                    };

                    Parcelas.Add(parcela);
                }
            }

            if (Credito == false && Debito == false)
            {
                // Debit codes are 20–25, 32–38, 40, 42, 51 and 60; credit codes are 10–12 and 56.
                // Any other code leaves both flags false.
                Debito = (TipoTransacao >= 20 && TipoTransacao <= 25) || (TipoTransacao >= 32 && TipoTransacao <= 38) || TipoTransacao == 40 || TipoTransacao == 42 || TipoTransacao == 60 || TipoTransacao == 51;
                Credito = (TipoTransacao >= 10 && TipoTransacao <= 12) || TipoTransacao == 56;
            }

            // Codes not listed give Outras. Code 40 also forces ParceladoPor to Adm, whatever
            // field 17 said.
            switch (TipoTransacao)
            {
                case 10:
                case 20:
                case 23:
                case 32:
                case 51:
                case 56:
                case 60:
                    TipoOperacao = TefTipo.RespOperacao.Avista;
                    break;
                case 11:
                case 12:
                case 22:
                case 36:
                case 38:
                case 42:
                    TipoOperacao = TefTipo.RespOperacao.Parcelado;
                    break;
                case 21:
                case 24:
                case 25:
                case 34:
                    TipoOperacao = TefTipo.RespOperacao.PreDatado;
                    break;
                case 40:
                    TipoOperacao = TefTipo.RespOperacao.Parcelado;
                    ParceladoPor = TefTipo.RespParceladoPor.Adm;
                    break;
                default:
                    TipoOperacao = TefTipo.RespOperacao.Outras;
                    break;
            }
        }

        /// <summary>
        /// Appends the text to LogTef.txt in the application's base directory, and only when that
        /// file already exists, so creating the file turns this logging on.
        /// </summary>
        public void GravarLog(string informacao)
        {
            string caminhoLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogTef.txt");

            if (!System.IO.File.Exists(caminhoLog))
                return;

            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(caminhoLog, true))
            {
                writer.WriteLine(informacao);
                writer.Close();
            }
        }

        /// <summary>
        /// Removes at most one leading and one trailing double quote. "\"ABC\"" gives ABC, and a
        /// lone "\"" gives an empty string.
        /// </summary>
        private string AjustarLinhaImagemComprovante(string linha)
        {
            var retorno = linha;

            if (retorno.StartsWith("\""))
                retorno = retorno.Remove(0, 1); // -> Primeiro caracter

            if (retorno.EndsWith("\""))
                retorno = retorno.Remove(retorno.Length - 1, 1); // -> Ultimo caracter

            return retorno;
        }
    }
}
