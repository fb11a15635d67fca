using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.StatusContrato;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.TiposContrato;
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    [CollectionName("GestaoContratos")]
    public class GestaoContrato : Entity, IEntityEmpresa
    {
        private StatusContrato _statusContratoRetornar;
        private Pessoa _pessoa;
        private Pessoa _tecnico;
        private Objeto _objeto;
        #region Propriedades

        /// <summary>
        /// Código da Empresa a qual o contrato foi criado. 
        /// </summary>
        [Index]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Nome do usuário que criou o contrato.
        /// </summary>
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// Código da Pessoa do Contrato.
        /// </summary>
        public virtual ObjectId PessoaReferencia { get; protected set; }



        /// <summary>
        /// Código do Técnico a qual o contrato foi criado.
        /// </summary>
        public virtual ObjectId TecnicoReferencia { get; protected set; }

        /// <summary>
        /// Número para identificar qual contrato foi gerado por um tipo de contrato
        /// </summary>
        public virtual long NumeroContrato { get; protected set; }

        /// <summary>
        /// Indica a data inicial do contrato.
        /// </summary>
        public virtual DateTime DataInicial { get; protected set; }
        /// <summary>
        /// Indica a última data do contrato. A data final deve sempre ser maior ou igual a data inicial
        /// </summary>
        public virtual DateTime DataFinal { get; protected set; }

        /// <summary>
        /// Classe que representa o Tipo de Contrato
        /// </summary>
        public virtual TipoContrato TipoContrato { get; protected set; }

        /// <summary>
        /// Observação do Contrato
        /// </summary>
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Código vinculado do Produto/Serviço da empresa
        /// </summary>
        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }

        /// <summary>
        /// Lista de Produtos e Serviços do contrato
        /// </summary>
        public virtual IEnumerable<ServicoContrato> ServicosContrato { get; set; }

        /// <summary>
        /// Valor total do contrato
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        /// <summary>
        /// Plano de Conta vinculado ao contrato
        /// </summary>
        public virtual PlanoConta PlanoConta { get; protected set; }

        /// <summary>
        /// Centro de Custo vinculado ao contrato
        /// </summary>
        public virtual CentroCusto CentroCusto { get; protected set; }

        /// <summary>
        /// Conta vinculado ao contrato
        /// </summary>
        public virtual Conta Conta { get; protected set; }

        /// <summary>
        /// Espécie de pagamento vinculada ao contrato
        /// </summary>
        public virtual EspeciePagamento EspeciePagamento { get; set; }

        /// <summary>
        /// Propriedade que indica se o contrato é mensal ou não.
        /// </summary>
        public virtual bool ContratoMensal { get; protected set; }

        /// <summary>
        /// Propriedade que indica se o contrato esta cancelado
        /// </summary>
        public virtual bool Cancelado { get; set; }

        /// <summary>
        /// Dia do vencimento para o financeiro
        /// </summary>
        public virtual int DiaVencimentoFinanceiro { get; set; }

        public virtual string DadosContrato { get; set; }

        /// <summary>
        /// Indica se a fatura gerada deve ser fiscal
        /// </summary>
        public virtual bool FaturaFiscal { get; set; }

        public virtual bool ImprimirPagamentoContrato { get; set; }


        /// <summary>
        /// Tipo impressão do contrato - Layout da impressão na DTO para impressão do contrato
        /// </summary>
        public virtual int TipoImpressaoContrato { get; set; }

        /// <summary>
        /// Caminho do modelo de  contrato (imprimir contrato na versão desktop)
        /// </summary>
        public virtual string CaminhoModeloContrato { get; set; }

        /// <summary>
        /// Nome do arquivo do modelo de  contrato (imprimir contrato na versão Web) (Referência Container do blob)
        /// </summary>
        public virtual string NomeArquivoModeloContrato { get; set; }

        /// <summary>
        /// Data do modelo de contrato
        /// </summary>
        public virtual DateTime DataModeloContrato { get; set; }

        /// <summary>
        /// Informação do objeto
        /// </summary>
        public virtual string ObjetoReferencia { get; protected set; }

        /// <summary>
        /// Lista de faturamentos que foi gerada pelo contrato.
        /// </summary>
        public virtual IList<HistoricoFaturamento> HistoricosFaturamento { get; protected set; }

        public virtual void AdicionarHistoricoFaturamento(HistoricoFaturamento historicoFaturamento)
        {
            // The list is created lazily because a document loaded without faturamento history
            // leaves this property null.
            if (HelperObject.IsNull(HistoricosFaturamento))
                HistoricosFaturamento = new List<HistoricoFaturamento>();

            HistoricosFaturamento.Add(historicoFaturamento);
        }

        /// <summary>
        /// Listagem do histórico do Contrato. Cancelamento - renovação - lançamento por exemplo.
        /// </summary>
        public virtual IEnumerable<HistoricoContrato> HistoricosContrato { get; protected set; }

        /// <summary>
        /// De acordo com a data final do contrato, é retornado um status para identificar se o contrato está 
        /// cancelado | vencido | Próximo do vencimento | válido 
        /// </summary>
        public virtual StatusContrato StatusContrato
        {
            get
            {
                if (Cancelado)
                {
                    return new StatusContrato(new Cancelado());
                }

                // Status order matters: Cancelado wins over any date, then the 0..30 day window is
                // tested before the expired and valid checks. Example: DataFinal on 10th, today
                // the 1st gives 9 days, so VenceTrintaDias with "9".
                var dataDia = DataFinal;

                var dataAtual = DateTime.Now;

                // Both sides are truncated to the date, so TotalDays is always a whole number and
                // a contract ending today yields 0, which falls in the "due within 30 days" window
                // rather than expired.
                var diffInDays = (dataDia.Date - dataAtual.Date);

                //Cálculo da diferença de dias entre a data final do contrato
                //e a data atual do computador

                if (diffInDays.TotalDays >= 0 && diffInDays.TotalDays <= 30)
                {
                    return new StatusContrato(new VenceTrintaDias(diffInDays.TotalDays.ToStringOrEmpty()));
                }

                if (diffInDays.TotalDays < 0)
                {
                    return new StatusContrato(new Vencido());
                }

                else if (diffInDays.TotalDays > 30)
                {
                    return new StatusContrato(new Valido());
                }

                // The three checks above cover every whole day count, so this stored status from
                // the constructor is only reached if none of them matches.
                return _statusContratoRetornar;
            }
            
        }

        /// <summary>
        /// Método de adicionar os históricos de operações que ocorrem com o contrato
        /// </summary>
        protected virtual void AdicionarHistoricoContrato(HistoricoContrato historicoContrato)
        {
            List<HistoricoContrato> historicosContrato;

            if (HelperObject.IsNotNull(HistoricosContrato))
            {
                // A new list is built from the current entries instead of adding in place, so the
                // property always ends up holding a fresh List even if the stored sequence was
                // read-only.
                historicosContrato = HistoricosContrato.ToList();
                historicosContrato.Add(historicoContrato);
            }

            else
            {
                historicosContrato = new List<HistoricoContrato>();
                historicosContrato.Add(historicoContrato);
            }

            HistoricosContrato = historicosContrato;
        }

        /// <summary>
        /// Método para fazer uma tratativa de cancelamento. Só é necessário passar o usuário e uma observação.
        /// </summary>
        public virtual GestaoContrato Cancelar(string nomeUsuario, string observacao)
        {
            // Normalises a null history to an empty list before appending;
            // AdicionarHistoricoContrato handles null itself, so this only changes the stored
            // type.
            HistoricosContrato = HistoricosContrato.ToListEmptyWhenNull();

            AdicionarHistoricoContrato(new HistoricoContratoCancelado(nomeUsuario, observacao));

            return this;
        }

        /// <summary>
        /// Método para fazer uma tratativa de renovação. Só é necessário passar o usuário.
        /// </summary>
        public virtual GestaoContrato Renovar(string nomeUsuario)
        {
            HistoricosContrato = HistoricosContrato.ToListEmptyWhenNull();

            AdicionarHistoricoContrato(new HistoricoContratoRenovado(nomeUsuario));

            return this;
        }

        /// <summary>
        /// Método para registrar a geração de fatura fiscal. Só é necessário passar o usuário.
        /// </summary>
        public virtual GestaoContrato GerouFaturaFiscal(string nomeUsuario)
        {
            HistoricosContrato = HistoricosContrato.ToListEmptyWhenNull();

            AdicionarHistoricoContrato(new HistoricoGerouFaturaFiscal(nomeUsuario));

            return this;
        }

        /// <summary>
        /// Obter lista de históricos de contratos
        /// </summary>
        public virtual IEnumerable<string> ObterHistoricos()
        {
            // A null history returns an empty sequence rather than throwing. The Select is lazy,
            // so ObterHistorico runs each time the result is enumerated.
            return HistoricosContrato.ToListEmptyWhenNull().Select(x => x.ObterHistorico());
        }

        public virtual IEnumerable<string> ObterHistoricosFaturamento()
        {
            // Faturamento entries are returned newest first by Data; a null or empty list gives an
            // empty sequence.
            if (HelperObject.IsNotNull(HistoricosFaturamento) && HistoricosFaturamento.Any())
            {
                return HistoricosFaturamento.OrderByDescending(x => x.Data).Select(x => x.ObterHistoricoFaturamento());
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Data de Lançamento do último faturamento realizado, caso não existir nenhum faturamento, será atribuído data mínima
        /// </summary>
        public virtual DateTime DataUltimoFaturamento
        {
            get
            {
                if (HelperObject.IsNotNull(HistoricosFaturamento) && HistoricosFaturamento.Any())
                {
                    // Any() has already been checked, so FirstOrDefault cannot be null here and
                    // the newest Data is returned.
                    return HistoricosFaturamento.OrderByDescending(x => x.Data).FirstOrDefault().Data;
                }

                // DateTime.MinValue stands for "never invoiced"; callers comparing dates should
                // treat it as that case.
                return DateTime.MinValue;
            }
        } 
        #endregion

        #region Métodos
        public GestaoContrato()
        {
            // This constructor registers the persistence validation for this instance and sets no
            // fields.
            new MainDomainEntityMustBeValidForPersistEventValidation(this);
        }

        /// <summary>
        /// Construtor da Entidade
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GestaoContrato(ObjectId empresaReferencia, string nomeUsuario, Pessoa pessoa, long numeroContrato, DateTime dataInicio, DateTime dataFinal,
            TipoContrato tipoContrato, string observacao, ProdutoServicoEmpresa servico, decimal valor, 
            CentroCusto centroCusto, PlanoConta planoConta, Conta conta, 
            EspeciePagamento especiePagamento, bool contratoMensal,  bool cancelado, StatusContrato statusContrato, Pessoa tecnico, int diaVencimentoFinanceiro, string dadosContrato,  bool imprimirPagamentoContrato, 
            Objeto objeto, IEnumerable<ServicoContrato> servicos, bool faturaFiscal, int tipoImpressaoContrato, string caminhoModeloContrato,
            string nomeArquivoModeloContrato, DateTime dataModeloContrato,
            Boolean ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            _pessoa = pessoa;
            _tecnico = tecnico;

            // Only the date parts are compared, so a final date earlier on the same day as the
            // start is accepted; a final date one calendar day before the start throws before any
            // field is assigned.
            AssertionConcern.AssertArgumentFalse(dataFinal.Date < dataInicio.Date, "Data final não pode ser menor que data inicial.");
            
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), String.Format(Resources.Messages.exception_Invalido, "Empresa", this.GetType().Name));

            EmpresaReferencia = empresaReferencia;
            NomeUsuario = nomeUsuario;
            // Pessoa is required here: a null pessoa throws at this line, and it is also
            // dereferenced again below for the search information.
            PessoaReferencia = pessoa.Id;
            NumeroContrato = numeroContrato;
            DataInicial = dataInicio;
            DataFinal = dataFinal;
            TipoContrato = tipoContrato;
            Observacao = observacao;
            ServicosContrato = servicos;
            CentroCusto = centroCusto;
            PlanoConta = planoConta;
            Conta = conta;
            EspeciePagamento = especiePagamento;
            ContratoMensal = contratoMensal;
            Cancelado = cancelado;
            DiaVencimentoFinanceiro = diaVencimentoFinanceiro;
            // Técnico não é obrigatório.
            TecnicoReferencia = tecnico?.Id ?? ObjectId.Empty;
            DadosContrato = dadosContrato;
            ImprimirPagamentoContrato = imprimirPagamentoContrato;
            _objeto = objeto;
            // ObjetoReferencia is kept as a string; with no objeto it becomes null, and
            // PreencherObjeto parses it back to match by Id.
            ObjetoReferencia = objeto?.Id.ToStringEmptyWhenDefault();
            // With no service the reference is ObjectId.Empty rather than null.
            ProdutoServicoEmpresaReferencia = servico?.Id ?? ObjectId.Empty;
            Valor = valor;
            FaturaFiscal = faturaFiscal;
            TipoImpressaoContrato = tipoImpressaoContrato;
            CaminhoModeloContrato = caminhoModeloContrato;
            NomeArquivoModeloContrato = nomeArquivoModeloContrato;
            DataModeloContrato = dataModeloContrato;
            // Stored only as the fallback result for StatusContrato.
            _statusContratoRetornar = statusContrato;

            AdicionarInformacaoPesquisa(_pessoa.InformacoesPesquisa);
            AdicionarInformacaoPesquisa(NumeroContrato.ToString());
            // The creation entry is added last, after all fields are set, so every new instance
            // starts with exactly one history entry.
            AdicionarHistoricoContrato(new HistoricoContratoIncluido(nomeUsuario));
        }
          
        /// <summary>
        /// Persistence happens through the raised domain event; the entity itself does not save
        /// anything.
        /// </summary>
        public virtual void Adicionar()
        {
            DomainEvent.Raise(new PersistiuContratoEvent(this));
        }
                
        public virtual GestaoContrato Atualizar(string nomeUsuario, GestaoContrato contratoBase)
        {
            // The histories are taken from the stored contract rather than the edited one, so
            // edits cannot drop or alter past entries; the edit entry is then appended to that
            // copy.
            HistoricosFaturamento = contratoBase.HistoricosFaturamento;
            HistoricosContrato = contratoBase.HistoricosContrato;

            AdicionarHistoricoContrato(new HistoricoContratoEditado(nomeUsuario));

            return this;
        }

        /// <summary>
        /// Preenche a propriedade de Pessoa e Técnico
        /// </summary>
        public virtual void PreencherPessoa(IEnumerable<Pessoa> pessoas)
        {
            // Either field stays null when no person in the list has the matching Id; the list is
            // not checked for null.
            _pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(PessoaReferencia));
            _tecnico = pessoas.FirstOrDefault(a => a.Id.Equals(TecnicoReferencia));
        }

        public virtual void PreencherObjeto(IEnumerable<Objeto> objetos)
        {
            _objeto = objetos.FirstOrDefault(a => a.Id.Equals(ObjetoReferencia.TryParseReferencia()));
        }

        public virtual Pessoa GetPessoa()
        {
            return _pessoa;
        }

        public virtual Pessoa GetTecnico()
        {
            return _tecnico;
        }

        public virtual Objeto GetObjeto()
        {
            return _objeto;
        }

        /// <summary>
        /// Método criado para setar o núemro do contrato
        /// </summary>
        public virtual void SetarNumero(int numero)
        {
            // Zero and negative numbers are rejected before anything changes; the number is added
            // to the search information before it is assigned.
            AssertionConcern.AssertArgumentTrue(numero > 0, string.Format(Resources.Messages.exception_Invalido, "NumeroContrato", this.GetType().Name));

            AdicionarInformacaoPesquisa(numero.ToString());

            NumeroContrato = numero;
        }

        #endregion

    }
}
