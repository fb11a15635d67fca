/*
 * Builds a bank payment slip (boleto) through chained setters and wraps it in a facade that checks
 * it and renders it as HTML. BoletoFacadeFactory writes scalar values straight into one Boleto it
 * owns, and keeps the bank, payee, payer and instruction facades aside until Criar. Criar then
 * copies the bank's codes, pulls the payee and payer out of their facades with Obter<T>, rebuilds
 * both instruction lists, and hands the slip to BoletoFacade. The BoletoFacade constructor
 * validates the slip before exposing it. Every Criar on one factory returns a facade over the same
 * Boleto instance.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao;
using MelriRa.Infrastructure.Crosscutting.Boleto.BoletoImpressao;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Boleto;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    public class BoletoFacade : IBoletoFacade
    {
        /// <summary>
        /// Valida runs before the slip is stored, so if it throws no facade is built and the
        /// exception reaches the caller of Criar.
        /// </summary>
        public BoletoFacade(Boleto.Boleto boleto)
        {
            boleto.Valida();
            Boleto = boleto;
        }

        public Boleto.Boleto Boleto { get; }

        /// <summary>
        /// Read from the slip on each access, so later changes to Boleto show up here.
        /// </summary>
        public string NossoNumeroFormatado => Boleto.NossoNumeroFormatado;

        /// <summary>
        /// Renders the slip's current state on every call, so call it after all changes are made.
        /// </summary>
        public string GerarHtml() => BoletoHtml.Gerar(Boleto);
    }

    public class BoletoFacadeFactory
    {
        /// <summary>
        /// The one slip that every setter writes into and that Criar completes and returns; it is
        /// never replaced, so a second Criar mutates and wraps the same object.
        /// </summary>
        private readonly Boleto.Boleto _boleto = new Boleto.Boleto();
        /// <summary>
        /// Free-text lines, kept here until Criar copies them into the slip.
        /// </summary>
        private readonly List<string> _outrasInstrucoes = new List<string>();
        /// <summary>
        /// Required at Criar: if the bank, payee or payer facade was never set, dereferencing it
        /// there throws NullReferenceException.
        /// </summary>
        private BancoFacade _banco;
        private IBoletoCoreFacade _cedente;
        private IBoletoCoreFacade _sacado;
        /// <summary>
        /// Optional: a null instruction facade is skipped in Criar.
        /// </summary>
        private InstrucaoFacade _primeiraInstrucao;
        private InstrucaoFacade _segundaInstrucao;

        /// <summary>
        /// Each setter overwrites the slip field directly, so when a setter is called twice the
        /// last value wins, and each setter returns the factory for chaining.
        /// </summary>
        public BoletoFacadeFactory SetarAceite(string aceite) { _boleto.Aceite = aceite; return this; }
        public BoletoFacadeFactory SetarBancoFacade(BancoFacade banco) { _banco = banco; return this; }
        public BoletoFacadeFactory SetarCarteira(string carteira) { _boleto.Carteira = carteira; return this; }
        public BoletoFacadeFactory SetarCedenteFacade(IBoletoCoreFacade cedente) { _cedente = cedente; return this; }
        public BoletoFacadeFactory SetarSacadoFacade(IBoletoCoreFacade sacado) { _sacado = sacado; return this; }
        public BoletoFacadeFactory SetarLocalPagamento(string local) { _boleto.LocalPagamento = local; return this; }
        public BoletoFacadeFactory SetarPercentualJurosMora(decimal percentual) { _boleto.PercentualJurosMora = percentual; return this; }
        public BoletoFacadeFactory SetarPercentualMulta(decimal percentual) { _boleto.PercentualMulta = percentual; return this; }
        public BoletoFacadeFactory SetarVariacao(string variacao) { _boleto.VariacaoCarteira = variacao; return this; }
        public BoletoFacadeFactory SetarPrimeiraInstrucaoFacade(InstrucaoFacade instrucao) { _primeiraInstrucao = instrucao; return this; }
        public BoletoFacadeFactory SetarSegundaInstrucaoFacade(InstrucaoFacade instrucao) { _segundaInstrucao = instrucao; return this; }
        public BoletoFacadeFactory SetarDataDocumento(DateTime data) { _boleto.DataDocumento = data; return this; }
        public BoletoFacadeFactory SetarDataProcessamento(DateTime data) { _boleto.DataProcessamento = data; return this; }
        public BoletoFacadeFactory SetarDataVencimento(DateTime data) { _boleto.DataVencimento = data; return this; }
        public BoletoFacadeFactory SetarIdentificacaoTituloEmpresa(string identificacao) { _boleto.IdentificacaoTituloEmpresa = identificacao; return this; }
        public BoletoFacadeFactory SetarValorBoleto(decimal valor) { _boleto.ValorBoleto = valor; return this; }
        public BoletoFacadeFactory SetarValorJurosMora(decimal valor) { _boleto.ValorJurosMora = valor; return this; }
        public BoletoFacadeFactory SetarValorMulta(decimal valor) { _boleto.ValorMulta = valor; return this; }
        public BoletoFacadeFactory SetarNossoNumero(string nossoNumero) { _boleto.NossoNumero = nossoNumero; return this; }
        public BoletoFacadeFactory SetarNumeroDocumento(string numero) { _boleto.NumeroDocumento = numero; return this; }
        public BoletoFacadeFactory SetarNumeroParcela(int parcela) { _boleto.NumeroParcela = parcela; return this; }
        public BoletoFacadeFactory SetarDiasIniciarCobrancaDeJuros(int dias) { _boleto.DiasIniciarCobrancaDeJuros = dias; return this; }
        public BoletoFacadeFactory SetarDiasIniciarCobrancaDeMulta(int dias) { _boleto.DiasIniciarCobrancaDeMulta = dias; return this; }
        public BoletoFacadeFactory SetarDiasAntesVencimentoParaAplicarDesconto(int dias) { _boleto.DiasAntesVencimentoParaAplicarDesconto = dias; return this; }
        public BoletoFacadeFactory SetarPercentualDesconto(decimal percentual) { _boleto.PercentualDesconto = percentual; return this; }
        public BoletoFacadeFactory SetarMostrarComprovanteEntrega(bool mostrar) { _boleto.MostrarComprovanteEntrega = mostrar; return this; }
        public BoletoFacadeFactory SetarFormatoCarne(bool carne) { _boleto.FormatoCarne = carne; return this; }
        public BoletoFacadeFactory SetarSolicitacaoDeBaixa(bool baixa) { _boleto.SolicitacaoDeBaixa = baixa; return this; }
        public BoletoFacadeFactory SetarAlteracaoVencimento(bool alteracao) { _boleto.AlteracaoVencimento = alteracao; return this; }
        public BoletoFacadeFactory SetarTipoArquivo(TipoArquivo tipoArquivo) { _boleto.TipoArquivo = tipoArquivo; return this; }
        public BoletoFacadeFactory SetarCodigoExclusivoBanese(string codigo) { _boleto.CodigoExclusivoBanese = codigo; return this; }

        /// <summary>
        /// Null, empty or whitespace-only text is dropped without error; duplicates are kept, in
        /// call order.
        /// </summary>
        public BoletoFacadeFactory AdicionarInstrucao(string instrucao)
        {
            if (!string.IsNullOrWhiteSpace(instrucao))
                _outrasInstrucoes.Add(instrucao);
            return this;
        }

        /// <summary>
        /// Builds and checks the slip. The account's two instructions become the bank's own; the
        /// fine goes with its date (the due date plus its days) and the interest with its days.
        /// </summary>
        public IBoletoFacade Criar()
        {
            var boleto = _boleto;
            // Banco must be assigned before the instruction loop below, which reads
            // boleto.Banco.Codigo.
            boleto.Banco = _banco.Banco;
            boleto.EspecieDocumento = _banco.CodigoEspecieDocumento;
            boleto.FormaCadastramento = _banco.CodigoFormaCadastramento;
            boleto.TipoCobranca = _banco.CodigoTipoCobranca;
            boleto.TipoDistribuicao = _banco.CodigoTipoDistribuicao;
            boleto.TipoEmissao = _banco.CodigoTipoEmissao;
            boleto.TipoTransmissao = _banco.CodigoTipoTransmissao;
            // With the facades shown, Obter uses "as", so a facade that wraps some other type
            // gives null here instead of throwing.
            boleto.Cedente = _cedente.Obter<Boleto.Cedente>();
            boleto.Sacado = _sacado.Obter<Boleto.Sacado.Sacado>();

            // Cleared first so that calling Criar again on the same slip does not add the
            // instructions a second time.
            boleto.Instrucoes.Clear();
            foreach (var instrucao in new[] { _primeiraInstrucao, _segundaInstrucao })
            {
                // Zero and negative codes both count as "no instruction".
                if (instrucao == null || instrucao.Codigo <= 0)
                    continue;

                // Both instructions get the fine value and percentage and the file type as they
                // stand at this point. The date is the due date plus the instruction's days: due
                // on the 10th with Dias 5 gives the 15th.
                boleto.Instrucoes.Add(new Instrucao(boleto, boleto.Banco.Codigo, instrucao.Codigo, boleto.ValorMulta,
                    boleto.DataVencimento.AddDays(instrucao.Dias), instrucao.Dias, boleto.PercentualMulta, boleto.TipoArquivo));
            }

            // Cleared for the same reason as Instrucoes; texts are copied in the order they were
            // added.
            boleto.OutrasInstrucoes.Clear();
            foreach (var texto in _outrasInstrucoes)
                boleto.OutrasInstrucoes.Add(texto);

            // Validation happens here, through the BoletoFacade constructor.
            return new BoletoFacade(boleto);
        }
    }
}
