/*
 * Represents a card-machine (POS) payment method: the acquirer person, network description, debit
 * or credit operation, authorization and NSU codes, fees, and a running amount charged.
 * ComDescricao, ComOperacaoRedePos, ComPessoa and ComTaxas each return a fresh instance from
 * Build. ComCodigoAutorizacao and ComCodigoPagamentoNsu instead change and return the current
 * instance. Build copies only the descriptive fields, so Valor and the selected Taxa restart at
 * zero and null in every new instance. Obter packs the accumulated state into an
 * InformacaoTransacaoPos.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Documentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class RedePosLocal : IInformacaoTransacao
    {
        /// <summary>
        /// Full Pessoa kept apart from the Pessoa history property. ObterPessoa and
        /// ObterPessoaCompleta return it, and Obter passes it on.
        /// </summary>
        private Pessoa _pessoa;
        private RedePosLocal()
        {
        }

        /// <summary>
        /// Reads name, formatted CPF/CNPJ and history from pessoa at once, so pessoa must not be
        /// null. For that reason ComPessoa has to run before ComDescricao, ComOperacaoRedePos or
        /// ComTaxas, each of which calls Build.
        /// </summary>
        private RedePosLocal(Pessoa pessoa, string descricao, OperacaoRedePos operacaoRedePos, string codigoAutorizacao,
            string codigoPagamentoNsu, IEnumerable<Taxa> taxas)
        {
            _pessoa = pessoa;
            NomeAdministradora = pessoa.Nome;
            CnpjAdministradora = pessoa.CpfCnpjFormatado;
            Descricao = descricao;
            OperacaoRedePos = operacaoRedePos;
            CodigoAutorizacao = codigoAutorizacao;
            CodigoPagamentoNsu = codigoPagamentoNsu;
            Pessoa = pessoa.ObterPessoaHistorico();
            Taxas = taxas;
        }

        /// <summary>
        /// Gives 3 for credit and 4 for every other operation, debit included.
        /// </summary>
        public int CodigoSat
        {
            get
            {
                if (OperacaoRedePos != OperacaoRedePos.Credito)
                    return 4;

                return 3;
            }
        }

        public string CodigoAutorizacaoTransacao => CodigoAutorizacao;

        public string NomeAdministradora { get; protected set; }

        /// <summary>
        /// Each read returns a new one-element list.
        /// </summary>
        public IEnumerable<string> Impresso { get => new List<string>() { "Impressao Fiscal POS" }; }

        public string CnpjAdministradora { get; protected set; }

        public string Descricao { get; protected set; }

        public OperacaoRedePos OperacaoRedePos { get; protected set; }

        public string CodigoAutorizacao { get; protected set; }

        public string CodigoPagamentoNsu { get; protected set; }

        public decimal Valor { get; protected set; }

        public decimal ValorTotal { get => Valor; }

        public PessoaHistorico Pessoa { get; protected set; }

        public bool Debito { get => OperacaoRedePos == OperacaoRedePos.Debito; }

        public string Rede { get => Descricao; }

        public string Nsu { get => CodigoPagamentoNsu; }

        public IEnumerable<Taxa> Taxas { get; protected set; }

        public Taxa Taxa { get; protected set; }

        /// <summary>
        /// Empty when there is no history person. Otherwise it is the reference rendered by
        /// ToStringEmptyWhenDefault.
        /// </summary>
        public string AdministradoraReferencia => Pessoa?.PessoaReferencia.ToStringEmptyWhenDefault() ?? string.Empty;

        /// <summary>
        /// Adds to the amount on this instance. For example, 50.00 then 25.50 gives a Valor of
        /// 75.50, which ValorTotal and Obter report until Zerar clears it.
        /// </summary>
        public virtual RedePosLocal SomarValor(decimal valor)
        {
            Valor += valor;
            return this;
        }

        public override string ToString()
        {
            return string.Format("Administradora: {0} Rede: {1} Operação: {2}", NomeAdministradora, Descricao,
                HelperEnum.RetornarDescricao(OperacaoRedePos));
        }

        public static RedePosLocal Criar()
        {
            return new RedePosLocal();
        }

        public RedePosLocal ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public RedePosLocal ComOperacaoRedePos(OperacaoRedePos operacaoRedePos)
        {
            OperacaoRedePos = operacaoRedePos;
            return Build();
        }

        public RedePosLocal ComPessoa(Pessoa pessoa)
        {
            _pessoa = pessoa;
            return Build();
        }

        public RedePosLocal ComCodigoAutorizacao(string codigoAutorizacao)
        {
            CodigoAutorizacao = codigoAutorizacao;
            return this;
        }

        public RedePosLocal ComCodigoPagamentoNsu(string codigoPagamentoNsu)
        {
            CodigoPagamentoNsu = codigoPagamentoNsu;
            return this;
        }

        public RedePosLocal ComTaxas(IEnumerable<Taxa> taxas)
        {
            Taxas = taxas;
            return Build();
        }

        public RedePosLocal Build()
        {
            return new RedePosLocal(_pessoa, Descricao, OperacaoRedePos, CodigoAutorizacao, CodigoPagamentoNsu, Taxas);
        }

        /// <summary>
        /// The debit flag is derived from the operation. Taxa is whatever SetarTaxaSelecionada
        /// stored, and it is null if no fee was chosen.
        /// </summary>
        public InformacaoTransacaoPos Obter()
        {
            return new InformacaoTransacaoPos(Pessoa, Descricao, OperacaoRedePos == OperacaoRedePos.Debito, Valor,
                CodigoAutorizacao, CodigoPagamentoNsu, Taxa, _pessoa);
        }

        public string DescricaoDanfe => Debito ? "Cartão de débito" : "Cartão de crédito";

        public string DescricaoRelatorio => Debito ? string.Format("{0} débito", Descricao) : string.Format("{0} crédito", Descricao);

        public string Tipo => "Cartão POS";

        public void SetarTaxaSelecionada(TaxaViewModel taxaSelecionada)
        {
            // Passing a null view model clears the selected fee.
            Taxa = taxaSelecionada?.Taxa;
        }

        public Pessoa ObterPessoa(Pessoa pessoaDocumentoFiscal)
        {
            // Falls back to the fiscal document's person when no acquirer person is held.
            return _pessoa ?? pessoaDocumentoFiscal;
        }

        public Pessoa ObterPessoaCompleta()
        {
            return _pessoa;
        }

        public void Zerar()
        {
            Valor = decimal.Zero;
        }
    }
}
