/*
 * Collects a check's data for a sale and, on F2, builds the check and hands it to the panel
 * waiting for it. The data is the customer, a CPF or CNPJ, bank, branch, account, check number,
 * post-dated date and a note. A customer picked in the search panel arrives through
 * IndicarConsumidor, and a reactive subscription on the Consumidor property change then fills the
 * customer name and the document fields. The amount is not typed here: it comes only through
 * SetarValorCheque, so it must be set before F2 or the check carries zero. After a successful
 * hand-over the panel navigates back and clears its fields.
 */
using DevExpress.Mvvm;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Events;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MongoDB.Bson;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelCheque : PainelInteracao<PainelCheque>, IPainelIndicaConsumidor
    {
        /// <summary>
        /// Check amount, written only by SetarValorCheque and reset to zero by Limpar; CanF2Method
        /// does not check it.
        /// </summary>
        private decimal _valorCheque;

        private readonly ItemInteracaoInteiroLimitado _banco;
        private readonly ItemInteracaoDataHora _dataPreDatado;
        private readonly ItemInteracaoInteiroLimitado _agencia;
        private readonly ItemInteracaoInteiroLimitado _conta;
        private readonly ItemInteracaoInteiroLimitado _numeroCheque;
        /// <summary>
        /// Last customer delivered through the Consumidor subscription; F2Method uses its Pessoa as
        /// the reference person of the check, with a null-conditional because it may still be null.
        /// </summary>
        private ConsumidorLocal _consumidor;
        private readonly InteracaoComando<string> _interacaoCliente;
        private readonly ItemInteracaoCpf _campoCpf;
        private readonly ItemInteracaoCnpj _campoCnpj;
        private readonly ItemInteracaoTexto _observacao;

        public PainelCheque(){}

        public PainelCheque(Seletor<IPainel> seletor) : base(seletor)
        {
            // The customer field runs a command that opens the customer search panel; its Dado
            // holds the displayed name, which CanF2Method requires and F2Method uses as the issuer
            // name.
            _interacaoCliente = InteracaoComando<string>.Criar()
             .ComComando(new DelegateCommand(PesquisarPorConsumidor))
             .Build();

            _campoCpf = ItemInteracaoCpf.Criar().ComDescricao("Cpf").Build();

            _campoCnpj = ItemInteracaoCnpj.Criar().ComDescricao("Cnpj").Build();

            // Keeps only Consumidor changes, drops null values and moves to the synchronization
            // context captured when the panel was built, then copies the name and passes the same
            // document number to both the CPF and the CNPJ field.
            WhenPropertyChanged.Where(property => property == "Consumidor")
                               .Select(evt => Consumidor)
                               .Where(consumidor => consumidor != null)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe(resultado =>
                               {
                                   _interacaoCliente.ComDado(resultado.Nome);

                                   _campoCpf.Valor.SetarNumero(resultado.Documento);
                                   _campoCnpj.Valor.SetarNumero(resultado.Documento);

                                   _consumidor = resultado;
                               });

            Campos.Add(ItemInteracaoButtonEditConsumidor.Criar().ComDescricao("Cliente").ComValor(_interacaoCliente).Build());

            // Each document field sits in its own combo, and both combos go into the outer "Tipo
            // documento" combo, while _campoCpf and _campoCnpj stay referenced for validation and
            // for building the check.
            var lstCpf = new Lista<IItemInteracao>();
            lstCpf.Adicionar(_campoCpf);
            var cbCpf = ItemInteracaoComboBox.Criar().ComDescricao("Cpf").ComValor(lstCpf).Build();

            var lstCnpj = new Lista<IItemInteracao>();
            lstCnpj.Adicionar(_campoCnpj);
            var cbCnpj = ItemInteracaoComboBox.Criar().ComDescricao("Cnpj").ComValor(lstCnpj).Build();

            var lstItens = new Lista<IItemInteracao>();
            lstItens.Adicionar(cbCpf, cbCnpj);

            Campos.Add(ItemInteracaoComboBox.Criar().ComDescricao("Tipo documento").ComValor(lstItens).Build());

            // Digit limits are 4 for bank, 5 for branch, 12 for account and 8 for check number;
            // CanF2Method needs each value above zero.
            _banco = ItemInteracaoInteiroLimitado.Criar()
                   .ComDescricao("Banco")
                   .ComTamanhoMaximo(4).Build();

            Campos.Add(_banco);

            _agencia = ItemInteracaoInteiroLimitado.Criar().ComDescricao("Agência").ComTamanhoMaximo(5).Build();

            Campos.Add(_agencia);

            _conta = ItemInteracaoInteiroLimitado.Criar().ComDescricao("Conta").ComTamanhoMaximo(12).Build();

            Campos.Add(_conta);

            _numeroCheque = ItemInteracaoInteiroLimitado.Criar()
                .ComDescricao("Número do cheque")
                .ComTamanhoMaximo(8)
                .Build();

            Campos.Add(_numeroCheque);

            // Starts at today's date with no time, while Limpar resets it to DateTime.Now
            // including the time.
            _dataPreDatado = ItemInteracaoDataHora.Criar().ComDescricao("Pré datado").ComValor(DateTime.Now.Date).Build();

            Campos.Add(_dataPreDatado);

            _observacao = ItemInteracaoTexto.Criar().ComDescricao("Observação").Build();
            Campos.Add(_observacao);
        }

        private void PesquisarPorConsumidor()
        {
            Seletor.Selecionar<PainelBuscaConsumidorCheque>();
        }

        /// <summary>
        /// Called by the search panel; assigning the property raises the change that the
        /// constructor's subscription reacts to.
        /// </summary>
        public void IndicarConsumidor(ConsumidorLocal consumidorLocal)
        {
            Consumidor = consumidorLocal;
        }

        public ConsumidorLocal Consumidor
        {
            get { return GetProperty(() => Consumidor); }
            protected set { SetProperty(() => Consumidor, value); }
        }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        /// <summary>
        /// Consumidor gets a new ConsumidorLocal instead of null, so a non-null value passes the
        /// subscription filter and its name and document are copied into the fields again.
        /// </summary>
        protected override void Limpar()
        {
            _banco.Valor = 0;
            _agencia.Valor = 0;
            _conta.Valor = 0;
            _numeroCheque.Valor = 0;
            _dataPreDatado.Valor = DateTime.Now;
            Consumidor = ConsumidorLocal.Criar();
            _valorCheque = 0;
            _observacao.Valor = string.Empty;
            base.Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// If any step throws, the error is shown and Voltar and Limpar are skipped, so the panel
        /// stays open with its data.
        /// </summary>
        protected override void F2Method()
        {
            try
            {
                // CPF wins whenever it is not empty; the CNPJ is used only when the CPF is empty.
                var documento = string.IsNullOrEmpty(_campoCpf.Valor.Numero)
                                    ? _campoCnpj.Valor.Numero
                                    : _campoCpf.Valor.Numero;

                // The emission date is always today; only the pre-dated date comes from the user.
                var cheque = ChequeFactory.Init()
                    .SetarCodigoBanco(_banco.Valor)
                    .SetarAgencia(_agencia.Valor.ToString())
                    .SetarConta(_conta.Valor.ToString())
                    .SetarNumero(_numeroCheque.Valor.ToString())
                    .SetarEmissao(DateTime.Today)
                    .SetarPreDatado(_dataPreDatado.Valor)
                    .SetarEmissorCheque(PessoaCheque.Criar(_interacaoCliente.Dado, documento))
                    .SetarValor(_valorCheque)
                    .SetarPessoaReferencia(PessoaChequeReferencia.Criar(_consumidor?.Pessoa))
                    .SetarObservacao(_observacao.Valor);

                // When a PainelRecebimento is in the navigation history, the check gets the logged
                // company as reference and goes to that panel as a DTO. Otherwise the unbuilt
                // check builder is set on the pre-document of PainelDocumentoFiscal.
                if (Seletor.Historico.OfType<PainelRecebimento>().Any())
                {
                    // ObjectId.Parse throws on an id that is not a valid ObjectId, which lands in
                    // the catch below.
                    var chequeDto = ChequeProjection.ProjectedAsDto(cheque.SetarEmpresaReferencia(PessoaChequeReferencia.Criar(
                                        DadosSistema.EmpresaLogada.Nome, DadosSistema.EmpresaLogada.CpfCnpj,
                                        ObjectId.Parse(DadosSistema.EmpresaLogada.Id))).Criar());

                    Seletor.Get<PainelRecebimento>().SetarCheque(chequeDto);
                }
                else
                {
                    Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarCheque(cheque);
                }

                // Navigation back happens before clearing, so the receiving panel already holds
                // the check when the fields are reset.
                Seletor.Voltar();
                Limpar();

            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }

        /// <summary>
        /// Requires all four numeric fields above zero, a customer name, and at least one of CPF or
        /// CNPJ. For example, bank 1, branch 123, account 4567, check 10, a name and only a CNPJ is
        /// enough.
        /// </summary>
        protected override bool CanF2Method()
        {
            return _banco.Valor > 0 && _agencia.Valor > 0 && _conta.Valor > 0 && _numeroCheque.Valor > 0 &&
                   !string.IsNullOrEmpty(_interacaoCliente.Dado) &&
                   (!string.IsNullOrEmpty(_campoCpf.Valor.Numero) || !string.IsNullOrEmpty(_campoCnpj.Valor.Numero)) ;
        }

        public void SetarValorCheque(decimal valor)
        {
            _valorCheque = valor;
        }

        public override string Titulo
        {
            get { return "Dados do cheque"; }
        }
    }
}
