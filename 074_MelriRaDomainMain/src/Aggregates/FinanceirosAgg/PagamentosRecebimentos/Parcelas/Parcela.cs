using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public abstract class Parcela : ParcelaPersistencia
    {
        /// <summary>
        ///     Obtém a <see cref="Pessoa" /> referente a esta parcela
        ///     para consulta na apresentação é obrigator rodar uma task que preenche o obj a partir de Pessoa.PessoaReferencia
        /// </summary>
        public virtual Pessoa Pessoa { get; protected set; }

        /// <summary>
        ///     Obtém a lista dos históricos de movimentação
        /// </summary>
        public virtual IEnumerable<string> Historicos => Historico.Select(x => x.ToHistorico);

        /// <summary>
        ///     Obtém o indicador informando se a parcela é a vista
        /// </summary>
        public virtual bool AVista => Vencimento.Date.Equals(DataInclusao.Date);

        /// <summary>
        ///     Obtém o indicador informando se a emissão da parcela é igual ao vencimento
        /// </summary>
        public virtual bool EmissaoIgualVencimento => Vencimento.Date.Equals(DataEmissao.Date);

        /// <summary>
        ///     Obtém o indicador informando se a parcela está atrasada
        /// </summary>
        public virtual bool Atrasada => 
            Situacao is Pendente && Vencimento < DateTime.Today;

        /// <summary>
        ///     Obtém o documento e a ordem agrupados
        /// </summary>
        public virtual string ToDocumentoOrdem => String.Format("Doc.: {0} Ordem: {1}", Documento, Ordem);

        /// <summary>
        ///     Obtém o valor principal da parcela
        /// </summary>
        public virtual decimal Valor
        {
                    get
        {
            if (Situacao is Quitada)
            {
                // A paid instalment reports the amount of its last pending entry, not the amount
                // of the payment, so discounts and additions do not change Valor.
                return Historico.LastOrDefault(x => x is HistoricoPendente).Valor;
            }
            else
            {
                // Any other state takes the last history entry. An empty history throws here,
                // because LastOrDefault returns null.
                return Historico.LastOrDefault().Valor;
            }
        }
        }

        /// <summary>
        ///     Obtém o valor total da parcela
        /// </summary>
        public virtual decimal ValorTotal
        {
            get
            {
                return this.Valor;
            }
        }

        /// <summary>
        ///     Obtém o <see cref="CentroCusto" /> desta parcela
        /// </summary>
        public virtual CentroCusto CentroCusto => (CentroCusto)Historico.LastOrDefault()?.CentroCusto;

        /// <summary>
        ///     Obtém o <see cref="PlanoConta" /> desta parcela
        /// </summary>
        public virtual PlanoConta PlanoConta => (PlanoConta)Historico.LastOrDefault()?.PlanoConta;

        /// <summary>
        ///     Obtém a <see cref="Conta" /> desta parcela
        /// </summary>
        public virtual Conta Conta => (Conta)Historico.LastOrDefault()?.Conta;

        /// <summary>
        ///     Obtém a Empresa ligada a parcela
        /// </summary>
        public virtual Pessoa Empresa => (Pessoa)Historico.LastOrDefault()?.Empresa;

        /// <summary>
        ///     Obtém a <see cref="EspeciePagamento" /> desta parcela
        /// </summary>
        public virtual EspeciePagamento EspecieHistoricoPendente =>
            Historico.OfType<HistoricoPendente>().LastOrDefault()?.EspeciePagamento;

        /// <summary>
        ///     Obtém a <see cref="EspeciePagamento" /> desta parcela
        /// </summary>
        public virtual EspeciePagamento EspeciePagamento => Historico.LastOrDefault()?.EspeciePagamento;

        /// <summary>
        ///     Obtém a data de efetivação da parcela
        /// </summary>
        public virtual DateTime DataEfetivacao => DataEmissao;

        /// <summary>
        ///     Obtém o valor da última quitação
        /// </summary>
        public virtual decimal ValorQuitacao
        {
            get 
            {
                // Outside the paid state this returns 0, even if earlier payment entries exist.
                if (!(Situacao is Quitada))
                {
                    return 0;
                }

                HistoricoQuitado ultimaQuitacao = Historico.OfType<HistoricoQuitado>().LastOrDefault();

                if (ultimaQuitacao == null)
                {
                    return 0;
                }

                return ultimaQuitacao.Valor;
            }
        }

        /// <summary>
        ///     Obtém a data da quitação
        /// </summary>
        public virtual DateTime DataQuitacao { get; protected set; }

        /// <summary>
        ///     Obtém o desconto da última quitação
        /// </summary>
        public virtual decimal Desconto
        {
            get
            {
                if (!(Situacao is Quitada))
                {
                    return 0;
                }

                HistoricoQuitado ultimaQuitacao = Historico.OfType<HistoricoQuitado>().LastOrDefault();

                if (ultimaQuitacao == null)
                {
                    return 0;
                }

                return ultimaQuitacao.Desconto;
            }
        }

        /// <summary>
        ///     Obtém o acrescimo da última quitação
        /// </summary>
        public virtual decimal Acrescimo
        {
            get
            {
                if (!(Situacao is Quitada))
                {
                    return 0;
                }

                HistoricoQuitado ultimaQuitacao = Historico.OfType<HistoricoQuitado>().LastOrDefault();

                if (ultimaQuitacao == null)
                {
                    return 0;
                }

                return ultimaQuitacao.Acrescimo;
            }
        }

        /// <summary>
        ///     Obtém a data do último estorno
        /// </summary>
        public virtual DateTime DataEstorno
        {
            get
            {
                // DateTime.MinValue means there is no reversal.
                if (!(Situacao is Estornada))
                {
                    return DateTime.MinValue;
                }

                HistoricoEstornado ultimoEstorno = Historico.OfType<HistoricoEstornado>().LastOrDefault();

                if (ultimoEstorno == null)
                {
                    return DateTime.MinValue;
                }

                return ultimoEstorno.Data;
            }
        }

        /// <summary>
        ///     Obtém a situação dessa parcela
        /// </summary>
        public virtual Situacao ObterSituacao()
        {
            // Being overdue is a derived state and is never stored. This returns a new Atrasada
            // only while the instalment is pending and past due.
            if (Atrasada)
            {
                return new Atrasada();
            }

            return Situacao;
        }

        /// <summary>
        ///     Obtém o código do centro de custo relacionado com essa parcela
        /// </summary>
        public virtual string CentroCustoCodigo => (string)(Historico.LastOrDefault()?.CentroCustoCodigoUnico);

        /// <summary>
        ///     Obtém o código do plano de conta relacionado com essa parcela
        /// </summary>
        public virtual string PlanoContaCodigo => (string)(Historico.LastOrDefault()?.PlanoContaCodigoUnico);

        /// <summary>
        ///     Obtém o movimento de conta da quitação
        /// </summary>
        public abstract MovimentoConta ObterMovimentoContaQuitada();

        /// <summary>
        ///     Obtém o movimento de conta do estorno
        /// </summary>
        public abstract MovimentoConta ObterMovimentoContaEstornada(bool utilizarDataQuitacaoParaEstorno);

        /// <summary>
        ///     Ajusta o valor da última parcela.
        /// </summary>
        /// <param name="valor"></param>
        public virtual void SetarValor(decimal valor)
        {
            if (Situacao is Quitada)
            {
                // This mirrors the Valor getter. Once paid, the adjustment goes to the last
                // pending entry so that Valor reads it back.
                Historico.LastOrDefault(x => x is HistoricoPendente).SetarValor(valor);
            }
            else
            {
                Historico.LastOrDefault().SetarValor(valor);
            }
        }

        /// <summary>
        ///     Cria uma parcela aguardando efetivação
        /// </summary>
        private void AdicionarParcelaAguardando(decimal valor, EspeciePagamento especiePagamento, PlanoConta planoConta, CentroCusto centroCusto, Conta conta, string nomeUsuario, Pessoa empresa)
        {
            AdicionarHistorico(CriarParcelaAguardando(valor, especiePagamento, planoConta, centroCusto, conta, nomeUsuario, empresa));
        }

        /// <summary>
        ///     Cria uma parcela aguardando efetivação
        /// </summary>
        protected virtual HistoricoAguardando CriarParcelaAguardando(decimal valor, EspeciePagamento especiePagamento, PlanoConta planoConta, CentroCusto centroCusto, Conta conta, string nomeUsuario, Pessoa empresa)
        {
            return new HistoricoAguardando(valor, especiePagamento, planoConta, centroCusto, conta, nomeUsuario, empresa);
        }

        protected abstract Parcela CriarParcelaParcial(HistoricoPendente parcelaPendente, QuitacaoParcelas quitacao, int ordem);

        protected abstract Parcela CriarParcela(Historico historico, string nomeUsuario);

        /// <summary>
        ///		Adiciona a última posição do histórico a nova entrada com o mesmo valor do campo SituacaoHVO
        /// </summary>
        /// <param name="parcela">Histórico que será adicionado</param>
        public virtual void AdicionarHistorico(Historico parcela)
        {
            // A new list is assigned instead of appending to the old one. ToListEmptyWhenNull lets
            // the first entry be added when Historico is still null.
            Historico = new List<Historico>(Historico.ToListEmptyWhenNull()) { parcela };

            // The instalment's state, account, company and user always follow the entry that was
            // added last. Every state change in this class goes through this method.
            Situacao = parcela.Situacao;
            ContaReferencia = parcela.ContaReferencia;
            EmpresaReferencia = parcela.EmpresaReferencia;
            NomeUsuario = parcela.NomeUsuario;
        }

        /// <summary>
        ///		Adiciona a última posição do histórico a nova entrada sem atualizar a situação
        /// </summary>
        /// <param name="historico">Histórico que será adicionado</param>
        public virtual void AdicionarHistoricoSemAlterarSituacao(Historico historico)
        {
            // Unlike AdicionarHistorico, this leaves Situacao and the reference fields as they
            // are, so the entry is kept without changing state.
            Historico = new List<Historico>(Historico.ToListEmptyWhenNull()) { historico };
        }

        /// <summary>
        ///		Preserva o histórico quando a parcela foi criada por uma baixa ou efetivação parcial.
        /// </summary>
        /// <param name="parcelaPersistida">Parcela existente no banco de dados que apresenta o histórico completo</param>
        public virtual void PreservarHistorico(Parcela parcelaPersistida)
        {
            List<Historico> historico = parcelaPersistida?.Historico.ToListEmptyWhenNull();

            // A missing or empty persisted history leaves the current history as it is.
            if (historico != null && historico.Any())
            {
                // The persisted entries are placed before the current ones, which keeps the
                // history in chronological order. The "last entry" lookups depend on that order.
                Historico = new List<Historico>(historico.Concat(Historico.ToListEmptyWhenNull()));
            }
        }

        /// <summary>
        ///      Inativa parcela para não aparecer nos resultados de pesquisa.
        /// </summary>
        public virtual void Inativar()
        {
            Ativo = false;

            // Deactivating for search also raises the event for the payable boleto.
            DomainEvent.Raise(new BaixarBoletoDePagarEvent(this));
        }

        /// <summary>
        ///     Remove do histórico as posições de quitação e retorna a situação para Pendente
        /// </summary>
        public virtual void RemoverHistoricoQuitado()
        {
            // Only entries that are exactly of these two types are removed. Derived paid types,
            // such as the bank-statement ones, stay in the history.
            Historico = new List<Historico>(Historico.Where(x => !(x.IsExactlyObject<HistoricoQuitado>() || x.IsExactlyObject<HistoricoQuitadoParcial>())));

            // The state is set directly instead of through AdicionarHistorico, so the reference
            // fields keep the values from the last remaining entry.
            Situacao = new Pendente();
        }

        /// <summary>
        ///     Efetiva a parcela
        /// </summary>
        /// <param name="nomeUsuario">Usuário responsável pela operação</param>
        /// <param name="observacao"></param>
        /// <param name="emitidaPdvOffline"></param>
        /// <param name="editado"></param>
        /// <param name="parcelaCartaoCarteiraDigital">Indica se a parcela é um cartão ou carteira digital</param>
        public virtual void Efetivar(string nomeUsuario, string observacao = null, bool emitidaPdvOffline = false, bool editado = false, bool parcelaCartaoCarteiraDigital = false)
        {
            // Only an instalment that is awaiting can be made effective. This guarantees that the
            // last entry is the awaiting one read below.
            AssertionConcern.AssertArgumentTrue(Situacao is Aguardando, Messages.exception_Parcela_Invalida_Efetivacao);

            HistoricoAguardando parcelaAguardando = Historico.LastOrDefault() as HistoricoAguardando;
            
            parcelaAguardando.SetarObservacao(observacao);
            parcelaAguardando.SetarEditado(editado);

            AdicionarHistorico(CriarParcelaPendente(parcelaAguardando, nomeUsuario, emitidaPdvOffline));

            DomainEvent.Raise(new DepoisEfetivarParcelaEvent(this, parcelaCartaoCarteiraDigital));
        }

        /// <summary>
        ///     Cria uma parcela pendente quitação
        /// </summary>
        protected virtual HistoricoPendente CriarParcelaPendente(HistoricoAguardando parcelaAguardando, string nomeUsuario, bool emitidaPdvOffline = false)
        {
            HistoricoPendente parcela = new HistoricoPendente(parcelaAguardando, nomeUsuario);

            if (emitidaPdvOffline)
            {
                // An entry issued offline keeps the date of its awaiting entry instead of the date
                // the pending entry was created.
                parcela.SetarData(parcelaAguardando.Data);
            }

            return parcela;
        }

        /// <summary>
        ///     Faz o cancelamento da parcela
        /// </summary>
        /// <param name="nomeUsuario">Usuário que cancelou</param>
        /// <param name="observacao"></param>
        public virtual void Cancelar(string nomeUsuario, string observacao = null)
        {
            // Cancelling a paid instalment reverses its last payment. Otherwise the instalment
            // must be pending and gets a cancelled entry.
            if (Situacao is Quitada)
            {
                // Estorna última quitação:
                EstornarQuitacao(Historico.OfType<HistoricoQuitado>().LastOrDefault(), nomeUsuario, observacao);
            }
            else
            {
                AssertionConcern.AssertArgumentTrue(Situacao is Pendente, Messages.exception_Parcela_Invalida_Cancelamento);

                HistoricoPendente parcelaPendente = Historico.LastOrDefault() as HistoricoPendente;

                AdicionarHistorico(new HistoricoCancelado(parcelaPendente, nomeUsuario, observacao));

                DomainEvent.Raise(new DepoisCancelarParcelaEvent(this));
            }

            // Any cheque linked to the current payment kind is also deactivated. The check runs
            // after the new history entry is added, so it reads that entry's payment kind.
            if (this.ContemCheque)
            {
                Cheque cheque = this.Cheque;

                cheque.Desativar(nomeUsuario, string.Format("Cancelamento de parcela. {0}", observacao));
            }

            // The instalment is deactivated in both branches.
            Desativar();
        }

        /// <summary>
        ///     Simula a quitação da parcela
        /// </summary>
        /// <param name="quitacao"></param>
        public virtual void SimularQuitacao(Quitacao quitacao)
        {
            // No state check is made here and no event is raised. This relies on the caller only
            // simulating on a pending instalment.
            HistoricoPendente parcelaPendente = Historico.LastOrDefault() as HistoricoPendente;

            AdicionarHistorico(new HistoricoQuitado(parcelaPendente, quitacao));

            this.DataQuitacao = quitacao.Data;
        }

        /// <summary>
        ///     Simula a quitação parcial da parcela
        /// </summary>
        /// <param name="quitacao"></param>
        public virtual Parcela SimularQuitacaoParcial(QuitacaoParcelas quitacao, int ordem)
        {
            if (Situacao is Pendente)
            {
                Parcela parcelaQuitada = null;

                HistoricoPendente parcelaPendente = (HistoricoPendente)Historico.LastOrDefault();

                if (ordem > 0)
                {
                    parcelaQuitada = CriarParcelaParcial(parcelaPendente, quitacao, ordem);
                }

                this.DataQuitacao = quitacao.Data;

                // ordem must be positive here, because parcelaQuitada is only created when ordem >
                // 0 and its Id is read on this line.
                AdicionarHistorico(new HistoricoQuitadoParcial(parcelaPendente, quitacao, parcelaQuitada.Id));

                return parcelaQuitada;
            }

            throw new InvalidOperationException(Messages.exception_Parcela_Invalida_Quitacao);
        }

        /// <summary>
        ///     Faz a quitação da parcela
        /// </summary>
        public virtual void Quitar(Quitacao quitacao)
        {
            AssertionConcern.AssertArgumentTrue(Situacao is Pendente, Messages.exception_Parcela_Invalida_Quitacao);

            HistoricoPendente parcelaPendente = Historico.LastOrDefault() as HistoricoPendente;

            AdicionarHistorico(new HistoricoQuitado(parcelaPendente, quitacao));

            this.DataQuitacao = quitacao.Data;

            DomainEvent.Raise(new DepoisQuitarParcelaEvent(this, null));
        }

        /// <summary>
        ///     Faz a quitação parcial da parcela
        /// </summary>
        public virtual Parcela QuitarParcial(QuitacaoParcelas quitacao, int ordem)
        {
            if (Situacao is Pendente)
            {
                Parcela parcelaQuitada = null;

                HistoricoPendente parcelaPendente = (HistoricoPendente)Historico.LastOrDefault();                

                if (ordem > 0)
                {
                    parcelaQuitada = CriarParcelaParcial(parcelaPendente, quitacao, ordem);
                }

                this.DataQuitacao = quitacao.Data;

                // This needs ordem > 0 for the same reason: parcelaQuitada.Id and the Efetivar
                // call below both read the instalment created above.
                AdicionarHistorico(new HistoricoQuitadoParcial(parcelaPendente, quitacao, parcelaQuitada.Id));

                DomainEvent.Raise(new DepoisQuitarParcelaEvent(this, parcelaQuitada));

                // The new instalment is made effective after this one's event is raised, so
                // handlers of DepoisQuitarParcelaEvent still see it in its pre-effective state.
                parcelaQuitada.Efetivar(quitacao.NomeUsuario,  string.Format("Gerada a partir da quitação parcial do {0}.", this.ToDocumentoOrdem));

                return parcelaQuitada;
            }

            throw new InvalidOperationException(Messages.exception_Parcela_Invalida_Quitacao);
        }

        public virtual void QuitarComExtratoBancario(Quitacao quitacao)
        {
            AssertionConcern.AssertArgumentTrue(Situacao is Pendente, Messages.exception_Parcela_Invalida_Quitacao);

            HistoricoPendente parcelaPendente = Historico.LastOrDefault() as HistoricoPendente;

            AdicionarHistorico(new HistoricoQuitadoComExtratoBancario(parcelaPendente, quitacao));

            this.DataQuitacao = quitacao.Data;

            DomainEvent.Raise(new DepoisQuitarParcelaComExtratoEvent(this));
        }

        public virtual void QuitarComGeracaoParcelasCartaoECarteiraDigital(Quitacao quitacao)
        {
            AssertionConcern.AssertArgumentTrue(Situacao is Pendente, Messages.exception_Parcela_Invalida_Quitacao);

            HistoricoPendente parcelaPendente = Historico.LastOrDefault() as HistoricoPendente;

            AdicionarHistorico(new HistoricoQuitadoGeracaoParcelasCartaoECarteiraDigital(parcelaPendente, quitacao));

            this.DataQuitacao = quitacao.Data;

            DomainEvent.Raise(new DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent(this, null));
        }

        public virtual void QuitarComArquivoRetornoBoleto(Quitacao quitacao)
        {
            if (Situacao is Pendente)
            {
                this.DataQuitacao = quitacao.Data;

                // The date is set before the state check can fail only inside this branch. Other
                // states throw without changing anything.
                HistoricoPendente parcelaPendente = (HistoricoPendente)Historico.LastOrDefault();

                // A boleto return file is recorded with the same entry type as a bank-statement
                // payment, but it raises the boleto event.
                AdicionarHistorico(new HistoricoQuitadoComExtratoBancario(parcelaPendente, quitacao));

                DomainEvent.Raise(new DepoisQuitarParcelaComBoletoEvent(this, (string)quitacao.NomeUsuario));

                return;
            }

            throw new InvalidOperationException(Messages.exception_Parcela_Invalida_Quitacao);
        }

        public virtual void QuitarComSincronizacaoDePagar(Quitacao quitacao)
        {
            if (Situacao is Pendente)
            {
                this.DataQuitacao = quitacao.Data;

                HistoricoPendente parcelaPendente = (HistoricoPendente)Historico.LastOrDefault();

                AdicionarHistorico(new HistoricoQuitadoComRetornoDePagar(parcelaPendente, quitacao));

                DomainEvent.Raise(new DepoisQuitarParcelaComBoletoEvent(this, (string)quitacao.NomeUsuario));

                return;
            }

            throw new InvalidOperationException(Messages.exception_Parcela_Invalida_Quitacao);
        }

        public virtual Parcela QuitarParcialComExtratoBancario(QuitacaoParcelas quitacao, int ordem)
        {
            if (Situacao is Pendente)
            {
                Parcela parcelaQuitada = null;

                HistoricoPendente parcelaPendente = (HistoricoPendente)Historico.LastOrDefault();

                if (ordem > 0)
                {
                    parcelaQuitada = (Parcela)CriarParcelaParcial(parcelaPendente, quitacao, ordem);
                }

                this.DataQuitacao = quitacao.Data;

                // This also relies on ordem > 0, since parcelaQuitada is only created in that
                // case.
                AdicionarHistorico(new HistoricoQuitadoParcialExtratoBancario(parcelaPendente, quitacao, parcelaQuitada.Id));

                DomainEvent.Raise(new DepoisQuitarParcelaComExtratoEvent(this));

                parcelaQuitada.Efetivar(quitacao.NomeUsuario, string.Format("Gerada a partir da quitação parcial do {0}.", this.ToDocumentoOrdem));

                return parcelaQuitada;
            }

            throw new InvalidOperationException(Messages.exception_Parcela_Invalida_Quitacao);
        }

        public virtual Parcela QuitarParcialComGeracaoParcelasCartaoECarteiraDigital(QuitacaoParcelas quitacao, int ordem)
        {
            if (Situacao is Pendente)
            {
                Parcela parcelaQuitada = null;

                HistoricoPendente parcelaPendente = (HistoricoPendente)Historico.LastOrDefault();

                if (ordem > 0)
                {
                    parcelaQuitada = (Parcela)CriarParcelaParcial(parcelaPendente, quitacao, ordem);
                }

                this.DataQuitacao = quitacao.Data;

                // This also relies on ordem > 0, since parcelaQuitada is only created in that
                // case.
                AdicionarHistorico(new HistoricoQuitadoParcialGeracaoParcelasCartaoECarteiraDigital(parcelaPendente, quitacao, parcelaQuitada.Id));

                DomainEvent.Raise(new DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent(this, parcelaQuitada));

                parcelaQuitada.Efetivar(quitacao.NomeUsuario, string.Format("Gerada a partir da quitação parcial do {0}.", this.ToDocumentoOrdem));

                return parcelaQuitada;
            }

            throw new InvalidOperationException(Messages.exception_Parcela_Invalida_Quitacao);
        }

        /// <summary>
        ///     Adiciona ao histórico o estorno da quitação informada
        /// </summary>
        private void EstornarQuitacao(HistoricoQuitado historicoQuitado, string nomeUsuario, string observacao = null)
        {
            AdicionarHistorico(new HistoricoEstornado(historicoQuitado, nomeUsuario, observacao));

            DomainEvent.Raise(new DepoisEstornarParcelaEvent(this));
        }

        /// <summary>
        ///     Faz o estorno da parcela
        /// </summary>
        public virtual Parcela Estornar(string nomeUsuario, Financeiro configuracaoFinanceiro)
        {
            if (!(Situacao is Quitada))
            {
                throw new InvalidOperationException(Messages.exception_Parcela_Invalida_Estorno);
            }

            HistoricoQuitado ultimaQuitacao = Historico.OfType<HistoricoQuitado>().LastOrDefault();

            // The payment date is cleared before the reversal entry is added.
            this.DataQuitacao = DateTime.MinValue;

            EstornarQuitacao(ultimaQuitacao, nomeUsuario);

            // The new instalment is based on the last partial payment if there ever was one, and
            // otherwise on the last pending entry. This is checked across the whole history.
            Historico historico = PossuiQuitacaoParcial
                ? Historico.LastOrDefault(x => x is HistoricoQuitadoParcial)
                : Historico.LastOrDefault(x => x is HistoricoPendente);

            Parcela novaParcela = (Parcela)CriarParcela(historico, nomeUsuario);

            (novaParcela as Parcelas.Recebimentos.ParcelaRecebimento)?.Juro?.DefinirPercentual(configuracaoFinanceiro?.PercentualJuro?.Valor ?? 0);
            (novaParcela as Parcelas.Recebimentos.ParcelaRecebimento)?.Multa?.DefinirPercentual(configuracaoFinanceiro?.PercentualMulta?.Valor ?? 0);

            // The new instalment is made effective right away, so the reversal leaves a pending
            // replacement.
            novaParcela.Efetivar(nomeUsuario);

            return novaParcela;
        }

        /// <summary>
        ///     Obtém o indicador se o histórico possui quitação parcial
        /// </summary>
        private bool PossuiQuitacaoParcial => Historico.Any(x => x is HistoricoQuitadoParcial);

        /// <summary>
        ///     Faz a renegociação da parcela
        /// </summary>
        public virtual void Renegociar(string nomeUsuario)
        {
            AssertionConcern.AssertArgumentTrue(Situacao is Pendente, Messages.exception_Parcela_Invalida_Renegociar);

            HistoricoPendente parcelaPendente = Historico.LastOrDefault() as HistoricoPendente;

            AdicionarHistorico(new HistoricoRenegociada(parcelaPendente, nomeUsuario));

            // A renegotiated instalment is deactivated and raises the same event as a
            // cancellation.
            Desativar();

            DomainEvent.Raise(new DepoisCancelarParcelaEvent(this));
        }

        /// <summary>
        ///     Obtém o indicador se esta parcela contém um cheque
        /// </summary>
        public virtual bool ContemCheque
        {
            get
            {
                return this.EspeciePagamento is EspeciePagamentoCheque;
            }
        }

        /// <summary>
        ///     Obtém o <see cref="Cheque" />
        /// </summary>
        public virtual Cheque Cheque
        {
            get
            {
                if (!this.ContemCheque)
                {
                    return null;
                }

                return ((EspeciePagamentoCheque)this.EspeciePagamento).Cheque;
            }
        }

        /// <summary>
        ///     Preenche das dependências com Lookup
        /// </summary>
        public virtual Parcela Preencher(IEnumerable<Pessoa> pessoas, IEnumerable<Conta> contas, IEnumerable<PlanoConta> planosConta, IEnumerable<CentroCusto> centrosCusto, IEnumerable<Cheque> cheques, Conta contaLivroCaixa = null)
        {
            Pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(PessoaReferencia));

            // The person's image is replaced with an empty array. This is applied to the person
            // object that was looked up.
            Pessoa?.SetarImagem(new byte[0]);

            foreach (Historico historico in Historico)
            {
                historico.Preencher(pessoas, contas, planosConta, centrosCusto, cheques, contaLivroCaixa);
            }

            // When a cash-book account is given, the account reference is realigned to the account
            // resolved from the last history entry.
            if ((contaLivroCaixa != null) && (!this.ContaReferencia.Equals(Conta.Id)))
            {
                this.ContaReferencia = Conta.Id;
            }

            return this;
        }

        /// <summary>
        ///     Preenche apartir das dependências com Lookup
        /// </summary>
        public virtual Parcela Preencher(IEnumerable<Pessoa> pessoas)
        {
            Pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(PessoaReferencia));

            Pessoa?.SetarImagem(new byte[0]);

            return this;
        }

        /// <summary>
        /// Seta data de quitacao
        /// </summary>
        /// <param name="dataQuitacao"></param>
        public virtual void SetarDataQuitacao(DateTime dataQuitacao)
        {
            this.DataQuitacao = dataQuitacao;
        }

        /// <summary>
        ///     Cria um item de comissão para a parcela
        /// </summary>
        public virtual ItemComissao ObterItemComissao(ItemComissao itemComissao, int parcelasCount, decimal parcelasTotal)
        {
            // This is this instalment's share of the total, as a percentage. For example, 250 out
            // of 1000 is 25%, so a commission base of 400 becomes 100. A parcelasTotal of 0 throws
            // DivideByZeroException.
            decimal percentual = (ValorTotal * 100) / parcelasTotal;
            decimal baseCalculo = ((itemComissao.BaseCalculo * percentual) / 100);

            return (ItemComissao)ItemComissao
                .Criar()
                .ComBaseCalculo(baseCalculo)
                .ComPercentual(itemComissao.Percentual)
                .ComColaborador(itemComissao.Colaborador)
                .ComTipoComissao(itemComissao.TipoComissao)
                .Build();
        }

        /// <summary>
        ///     Obtém a identificação da parcela em uma label (Exclusivo do Fortes)
        /// </summary>
        public virtual string ObterTituloFortes()
        {
            // The order is padded to three digits. For example, document 123 with order 4 gives
            // "123/004".
            return String.Format("{0}/{1:000}", Documento, Ordem);
        }

        /// <summary>
        ///     Adiciona o parcela.ValorTotal que requer processamento para obter o valor do Juro, Multa e Corrigido na Apresentação
        /// </summary>
        public virtual Parcela AdicionarValorInformacaoPesquisa()
        {
            this.AdicionarInformacaoPesquisa((ValorTotal).FormatarCampoValor(2, 0, false));

            return this;
        }

        /// <summary>
        ///     Adiciona o parcela.Pessoa.Fantasia que requer processamento para obter o valor do Juro, Multa e Corrigido na Apresentação
        /// </summary>
        public virtual Parcela AdicionarFantasiaInformacaoPesquisa()
        {
            if (Pessoa?.IsJuridica == true)
            {
                this.AdicionarInformacaoPesquisa(((Juridica)Pessoa).NomeFantasia.Split());
            }

            return this;
        }

        public virtual Parcela AdicionarReferenciaInformacaoPesquisa()
        {
            this.AdicionarInformacaoPesquisa((this.Referencia).ToString());

            return this;
        }

        /// <summary>
        ///     Limpa as informações de pesquisa e recria.
        /// </summary>
        /// <returns></returns>
        public virtual Parcela RecriarInformacoesPesquisa()
        {
            // The search terms are cleared first so they are not duplicated when rebuilt.
            LimparInformacoesPesquisa();
            AdicionarInformacoesPesquisa();

            return this;
        }

        /// <summary>
        ///     Adiciona as pesquisas
        /// </summary>
        protected override void AdicionarInformacoesPesquisa()
        {
            base.AdicionarInformacoesPesquisa();

            // The name is split into words so each word can be searched on its own.
            this.AdicionarInformacaoPesquisa(Pessoa?.Nome.Split());

            this.AdicionarInformacaoPesquisa(Pessoa?.Carteira?.TelefonePrincipal?.Numero);
            this.AdicionarInformacaoPesquisa(Pessoa?.Carteira?.TelefoneComercial?.Numero);
            this.AdicionarInformacaoPesquisa(Pessoa?.Carteira?.TelefoneResidencial?.Numero);
            this.AdicionarInformacaoPesquisa(Pessoa?.Carteira?.TelefoneWhatsApp?.Numero);

            // The total is formatted with two decimal places.
            AdicionarValorInformacaoPesquisa();

            AdicionarFantasiaInformacaoPesquisa();

            this.AdicionarInformacaoPesquisa(Pessoa?.CpfCnpj);

            AdicionarReferenciaInformacaoPesquisa();
        }
    }
}
