/*
 * Holds the fields of one TEF response. The raw lines live in Conteudo, a TefArquivo, and
 * ConteudoToProperty copies them into the typed properties; it does nothing here and subclasses
 * override it. LerArquivo clears everything with Limpar, loads a file and then parses it, while
 * Assign copies another response's lines and parses them again. Each Gravar method sets a control
 * property and also writes the value into Conteudo under field 899, sequences 1 to 3, so a later
 * parse can restore it through the matching Setar method. The constructor creates the lists before
 * calling Limpar because Limpar clears them rather than replacing them.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public class TefResp
    {
        public TefArquivo Conteudo { get; set; }
        public string Cabecalho { get; set; }
        public int Id { get; set; }
        public string DocumentoVinculado { get; set; }

        public decimal ValorTotal { get; set; }
        public decimal ValorOriginal { get; set; }
        public decimal Saque { get; set; }
        public decimal Desconto { get; set; }
        public decimal Acrescimo { get; set; }

        public int Moeda { get; set; }

        public string Cmc7 { get; set; }
        public char TipoPessoa { get; set; }
        public string DocumentoPessoa { get; set; }
        public DateTime DataCheque { get; set; }
        public string Rede { get; set; }

        public string Nsu { get; set; }
        public string Finalizacao { get; set; }
        public string StatusTransacao { get; set; }
        public int StatusConfirmacao { get; set; }
        /// <summary>
        /// Reads through the virtual GetTransacaoAprovada. The base version always answers true, so
        /// only a subclass override decides approval from the status fields.
        /// </summary>
        public bool TransacaoAprovada
        {
            get { return GetTransacaoAprovada(); }
        }
        public int TipoTransacao { get; set; }

        public string CodigoAutorizacaoTransacao { get; set; }
        public string PspPagador { get; set; }
        public string EndToEnd { get; set; }
        public int NumeroLoteTransacao { get; set; }

        public DateTime DataHoraTransacaoHost { get; set; }
        public DateTime DataHoraTransacaoLocal { get; set; }

        public int TipoParcelamento { get; set; }
        public int QtdParcelas { get; set; }

        // Pré-Datado
        public DateTime DataPreDatado { get; set; }

        // Cancelamento
        public string NsuTransacaoCancelada { get; set; }
        public DateTime DataHoraTransacaoCancelada { get; set; }

        // Comprovantes
        public int QtdLinhasComprovante { get; set; }
        public string TextoEspecialOperador { get; set; }
        public string TextoEspecialCliente { get; set; }

        public string Autenticacao { get; set; }

        // Cheque
        public string Banco { get; set; }
        public string Agencia { get; set; }
        public string AgenciaDc { get; set; }
        public string Conta { get; set; }
        public string ContaDc { get; set; }
        public string Cheque { get; set; }
        public string ChequeDc { get; set; }

        // TEF Discado
        public string NomeAdministradora { get; set; }
        public DateTime DataHoraTransacaoComprovante { get; set; }

        public string Trailer { get; set; }

        public IList<TefRespParcela> Parcelas { get; set; }

        public bool PrimeiraViaReduzida { get; set; }
        public IList<string> ImagemComprovante1AVia { get; set; }
        public IList<string> ImagemComprovante2AVia { get; set; }

        private string _arquivoBackup;

        /// <summary>
        /// Values assigned through this setter pass through HelperString.LimparEspacos. Limpar
        /// writes the backing field directly and so skips that step.
        /// </summary>
        public string ArquivoBackup
        {
            get { return _arquivoBackup; }
            set { _arquivoBackup = HelperString.LimparEspacos(value); }
        }

        public string ArquivoRespPendente { get; set; } //usado na geração da resp consolidada

        public TefTipo.GerenciadorPadrao TipoGerenciadorPadrao { get; set; }

        /// <summary>
        /// Changed only through SetarCnfEnviado, which sets true for the exact string S.
        /// </summary>
        public bool CnfEnviado { get; private set; }
        public String IndiceEspeciePagamentoEcf { get; private set; } // Descrição do meio de pagamento registrado na Ecf
        public int OrdemPagamento { get; private set; } // usado na retomada

        public DateTime DataVencimento { get; set; }
        public string Instituicao { get; set; }

        // Novos dados da resposta do TEF
        public string ModalidadePagto { get; set; }
        public string ModalidadePagtoDescrita { get; set; }
        public string ModalidadeExtenso { get; set; }

        public string CodigoRedeAutorizada { get; set; }

        public bool Debito { get; set; }
        public bool Credito { get; set; }


        public TefTipo.RespParceladoPor ParceladoPor { get; set; }

        public decimal ValorEntradaCdc { get; set; }
        public DateTime DataEntradaCdc { get; set; }

        public TefTipo.RespOperacao TipoOperacao { get; set; }

        public string NumeroCartao { get; set; }

        public string NomeCliente { get; set; }
        /// <summary>
        /// True when FormaPagamento is "8", or when Cabecalho equals CARTDIGI or QRC with matching
        /// case. The null-conditional calls with "== true" make a null Cabecalho count as false
        /// instead of throwing.
        /// </summary>
        public bool IsCarteiraDigital
        {
            get
            {
                return FormaPagamento == "8" || Cabecalho?.Equals("CARTDIGI") == true || Cabecalho?.Equals("QRC") == true;
            }
        }

        public string TipoCarteiraDigital { get; set; }
        public int NumeroAutorizacao { get; set; }
        public string FormaPagamento { get; set; }

        /// <summary>
        /// The three lists must exist before Limpar runs, because Limpar calls Clear on them and
        /// would otherwise throw a NullReferenceException.
        /// </summary>
        public TefResp()
        {
            Conteudo = new TefArquivo();

            Parcelas=new List<TefRespParcela>();
            ImagemComprovante1AVia=new List<string>();
            ImagemComprovante2AVia=new List<string>();
            Limpar();
        }

        /// <summary>
        /// Copies the source's content lines into a new list, so the two objects do not share one
        /// list, then parses them with this object's ConteudoToProperty. TipoGerenciadorPadrao is
        /// copied first because the parse branches on it. Limpar is not called, so any property the
        /// parse does not assign keeps its previous value here, including the receipt line count
        /// that the text parser checks.
        /// </summary>
        public void Assign(TefResp source)
        {
            Conteudo = new TefArquivo (new List<string>((source.Conteudo.Conteudo)));
            TipoGerenciadorPadrao = source.TipoGerenciadorPadrao;
            ConteudoToProperty();
            ArquivoBackup = source.ArquivoBackup;
        }

        /// <summary>
        /// Hook for subclasses. With this empty body, a plain TefResp keeps every property at its
        /// Limpar default after loading.
        /// </summary>
        public virtual void ConteudoToProperty()
        {
            //vai ser sobrescrito pela classe filha
        }

        /// <summary>
        /// Resets every property to an empty string, zero or false. Dates become new DateTime(0),
        /// which is DateTime.MinValue, TipoPessoa becomes a space, and the enums become Nenhum and
        /// Outras. Conteudo is replaced by a new TefArquivo, which drops any loaded lines.
        /// </summary>
        public void Limpar()
        {
            Conteudo = new TefArquivo();
            Parcelas.Clear();
            ImagemComprovante1AVia.Clear();
            ImagemComprovante2AVia.Clear();

            Cabecalho = string.Empty;
            Id = 0;
            Agencia=string.Empty;
            AgenciaDc = string.Empty;
            Autenticacao = string.Empty;
            Banco = string.Empty;
            Cheque= string.Empty;
            ChequeDc=string.Empty;
            Cmc7=string.Empty;
            CodigoAutorizacaoTransacao=string.Empty;
            PspPagador = string.Empty;
            EndToEnd = string.Empty;
            NumeroCartao=string.Empty;
            Conta=string.Empty;
            ContaDc=string.Empty;
            DataCheque=new DateTime(0);
            DataHoraTransacaoCancelada=new DateTime(0);
            DataHoraTransacaoComprovante=new DateTime(0);
            DataHoraTransacaoHost=new DateTime(0);
            DataHoraTransacaoLocal=new DateTime(0);
            DataPreDatado =new DateTime(0);
            DocumentoPessoa=string.Empty;
            Finalizacao=string.Empty;
            Moeda=0;
            NomeAdministradora=string.Empty;
            Nsu=string.Empty;
            NsuTransacaoCancelada=string.Empty;
            NumeroLoteTransacao=0;
            QtdLinhasComprovante=0;
            QtdParcelas=0;
            Rede=string.Empty;
            StatusTransacao=string.Empty;
            StatusConfirmacao=0;
            TextoEspecialCliente=string.Empty;
            TextoEspecialOperador=string.Empty;
            TipoPessoa =' ';
            TipoTransacao=0;
            Trailer=string.Empty;
            ValorTotal=0m;
            ValorOriginal=0m;
            Saque=0m;
            Desconto=0m;
            Acrescimo=0m;
            DocumentoVinculado = string.Empty;
            TipoParcelamento = 0;

            ValorEntradaCdc = 0m;
            DataEntradaCdc = new DateTime(0);

            ParceladoPor = TefTipo.RespParceladoPor.Nenhum;
            TipoOperacao = TefTipo.RespOperacao.Outras;

            Credito = false;
            Debito = false;

            CnfEnviado = false;
            IndiceEspeciePagamentoEcf = string.Empty;
            OrdemPagamento = 0;

            _arquivoBackup = string.Empty;

            ArquivoRespPendente = string.Empty;
            PrimeiraViaReduzida = false;
            FormaPagamento = string.Empty;
            TipoCarteiraDigital = string.Empty;
            NomeCliente = string.Empty;
            NumeroAutorizacao = 0;

        }

        /// <summary>
        /// The order matters: Limpar comes first so values from a previously read file cannot
        /// survive, then the lines are loaded, then parsed into properties.
        /// </summary>
        public void LerArquivo(string nomeArquivo)
        {
            Limpar();
            Conteudo.LerArquivo(nomeArquivo);
            ConteudoToProperty();
        }

        /// <summary>
        /// Reads a field from the loaded content. sequencia defaults to 0, the first occurrence of
        /// that identifier.
        /// </summary>
        public TefInformacao LerInformacao(int identificacao, int sequencia = 0)
        {
            return Conteudo.LerInformacao(identificacao, sequencia);
        }

        public virtual bool GetTransacaoAprovada()
        {
            return true;
        }

        /// <summary>
        /// Besides setting the property, stores S as field 899-001 in Conteudo, so a later parse
        /// (case 899 in TefRespTxt) restores CnfEnviado as true.
        /// </summary>
        public void GravarCnfEnviado()
        {
            SetarCnfEnviado("S");
            Conteudo.GravarInformacao(899, 1, "S");
        }
        
        /// <summary>
        /// Only the exact string S gives true; "s", " S" or an empty string give false.
        /// </summary>
        public void SetarCnfEnviado(string informacao)
        {
            CnfEnviado = informacao == "S";
        }

        /// <summary>
        /// Stores the index as field 899-002, so a reparse of the content restores
        /// IndiceEspeciePagamentoEcf.
        /// </summary>
        public void GravarIndiceEspeciePagamentoEcf(string indice)
        {
            SetarIndiceEspeciePagamentoEcf(indice);
            Conteudo.GravarInformacao(899, 2, indice);
        }

        public void SetarIndiceEspeciePagamentoEcf(string indice)
        {
            IndiceEspeciePagamentoEcf = indice;
        }

        /// <summary>
        /// Stores the order as text in field 899-003 through HelperObject.ToStringOrEmpty; a
        /// reparse reads it back as an integer.
        /// </summary>
        public void GravarOrdemPagamento(int ordem)
        {
            SetarOrdemPagamento(ordem);
            Conteudo.GravarInformacao(899, 3, HelperObject.ToStringOrEmpty(ordem));
        }

        public void SetarOrdemPagamento(int ordem)
        {
            OrdemPagamento = ordem;
        }
    }
}
