/*
 * Lets a caller assemble a mobile order step by step and exposes values derived from it. Each
 * scalar Com method stores its argument in a pending Build value on the current instance and
 * returns that same instance, so calls can be chained. ComItens, ComPagamentos,
 * ComMovimentacoesReferenciadas and ComParcelas store their collection and then return Build(),
 * which creates a new PedidoMobile from the pending values gathered so far. Scalar settings must
 * therefore come before the collection call that ends the chain, because values set afterwards on
 * the old instance do not reach the object Build has already returned. The repository,
 * configuration and client properties hold context that other members read, and only this class,
 * or a subclass for two of them, can assign them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Infrastructure.Crosscutting.Extension;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        /// <summary>
        /// Repository handles are read-only from outside because their setters are private; a
        /// handle stays null until something in this class assigns it.
        /// </summary>
        public virtual IConfiguracaoRepositoryRead ConfiguracaoRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return rueeYHacO3M; } [MethodImpl(MethodImplOptions.NoInlining)] private set { rueeYHacO3M = value; } }
        public virtual IConfiguracaoServidorRepositoryRead ConfiguracaoServidorRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return CZ2eYwbF084; } [MethodImpl(MethodImplOptions.NoInlining)] private set { CZ2eYwbF084 = value; } }
        public virtual IPessoaRepositoryRead PessoaRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return CFyeYLyVIIX; } [MethodImpl(MethodImplOptions.NoInlining)] private set { CFyeYLyVIIX = value; } }
        public virtual ISequenciaMovimentacaoRepositoryRead SequenciaMovimentacaoRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return sroeYXIJdOU; } [MethodImpl(MethodImplOptions.NoInlining)] private set { sroeYXIJdOU = value; } }
        public virtual ISequenciaMovimentacaoRepositoryWrite SequenciaMovimentacaoRepositoryWrite { [MethodImpl(MethodImplOptions.NoInlining)] get { return sYxeYa1q6bl; } [MethodImpl(MethodImplOptions.NoInlining)] private set { sYxeYa1q6bl = value; } }
        public virtual IProdutoServicoEmpresaRepositoryRead ProdutoServicoEmpresaRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return tdoeYRMtRa2; } [MethodImpl(MethodImplOptions.NoInlining)] private set { tdoeYRMtRa2 = value; } }
        public virtual IRepositoryRead<TabelaPreco> TabelaPrecoRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return mn9eY95fiOp; } [MethodImpl(MethodImplOptions.NoInlining)] private set { mn9eY95fiOp = value; } }
        public virtual IRepositoryRead<RegistroAbastecimento> AbastecimentoRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return MRieYUYt8Go; } [MethodImpl(MethodImplOptions.NoInlining)] private set { MRieYUYt8Go = value; } }
        public virtual IRepositoryRead<OperacaoFiscal> OperacaoFiscalRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return xnCeYEhCNNI; } [MethodImpl(MethodImplOptions.NoInlining)] private set { xnCeYEhCNNI = value; } }
        public virtual IRepositoryRead<FormaPagamento> FormaPagamentoRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return qFueYFTtTfD; } [MethodImpl(MethodImplOptions.NoInlining)] private set { qFueYFTtTfD = value; } }
        public virtual IContaRepositoryRead ContaRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return jy8eYTtIskL; } [MethodImpl(MethodImplOptions.NoInlining)] private set { jy8eYTtIskL = value; } }
        
        /// <summary>
        /// Unlike the repository properties around it, this setter is protected, so a derived class
        /// can also replace the object repository.
        /// </summary>
        public virtual IObjetoRepositoryRead ObjetoRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return rIZeY0kof68; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { rIZeY0kof68 = value; } }

        public virtual IRepositoryEmpresaRead<RelacaoEspecieConta> RelacaoEspecieContaRepositoryRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return JeleYksskk8; } [MethodImpl(MethodImplOptions.NoInlining)] private set { JeleYksskk8 = value; } }

        /// <summary>
        /// Configuration, issuing company and client are context for the order; ClienteEstrangeiro
        /// calls methods on Cliente directly, so Cliente must be assigned before that property is
        /// read.
        /// </summary>
        public virtual Configuracao Configuracao { [MethodImpl(MethodImplOptions.NoInlining)] get { return k7ueYMJI4XH; } [MethodImpl(MethodImplOptions.NoInlining)] private set { k7ueYMJI4XH = value; } }
        public virtual Emitente Empresa { [MethodImpl(MethodImplOptions.NoInlining)] get { return AmOeYbmisiC; } [MethodImpl(MethodImplOptions.NoInlining)] private set { AmOeYbmisiC = value; } }
        public virtual Pessoa Cliente { [MethodImpl(MethodImplOptions.NoInlining)] get { return PrueYGZVHtW; } [MethodImpl(MethodImplOptions.NoInlining)] private set { PrueYGZVHtW = value; } }
        public virtual string NomeUsuario { [MethodImpl(MethodImplOptions.NoInlining)] get { return unheYoNB6NZ; } [MethodImpl(MethodImplOptions.NoInlining)] private set { unheYoNB6NZ = value; } }
        /// <summary>
        /// Cash register number; like ObjetoRepositoryRead, its setter is protected rather than
        /// private.
        /// </summary>
        public virtual int NumeroCaixa { [MethodImpl(MethodImplOptions.NoInlining)] get { return dHKeYfbYpM4; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { dHKeYfbYpM4 = value; } }

        public virtual IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { [MethodImpl(MethodImplOptions.NoInlining)] get { return BQoeYNZq1Sl; } [MethodImpl(MethodImplOptions.NoInlining)] private set { BQoeYNZq1Sl = value; } }

        /// <summary>
        /// Auto-implemented, unlike the neighbouring properties that use explicit backing fields;
        /// the attributes only stop each accessor from being inlined.
        /// </summary>
        public virtual IndicadorPresencaComprador IndicadorPresencaComprador
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        ///     Confere se o cliente da operação é Estrangeiro.
        ///     Quando o cliente ou o endereço padrão de emissão de nota for do tipo exterior, será true.
        /// </summary>
        public virtual bool ClienteEstrangeiro
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The || short-circuits, so the default invoicing address is looked up only when
                // the client itself is not flagged as foreign.
                return Cliente.IsEstrangeiro() ||
                       HelperObject.Is<EnderecoExterior>(Cliente.EnderecoPadraoEmissaoNota().Endereco);
            }
        }

        /// <summary>
        /// Change due back to the customer: the amount by which the recorded payments exceed
        /// TotalAPagar, and never negative.
        /// </summary>
        public virtual decimal Troco
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // When Pagamentos is null, the lifted comparison null > TotalAPagar is false, so
                // the result is zero instead of an exception. Example: payments of 50 and 30
                // against TotalAPagar 75 give 80 > 75, so 5 is returned; a single payment of 70
                // gives zero. The sum is evaluated twice, once to compare and once to subtract.
                return Pagamentos?.Sum(pagamento => pagamento.Valor) > TotalAPagar
                    ? Pagamentos.Sum(pagamento => pagamento.Valor) - TotalAPagar
                    : decimal.Zero;
            }
        }
        
        /// <summary>
        /// Copies this instance's pending values and collections into a new PedidoMobile through
        /// its full constructor, passing this instance's own hash code as the first argument. The
        /// argument order must match that constructor's parameter order, and
        /// ComissaoSubsidiadaBuild is supplied in two positions. Pending values not listed in this
        /// call are not passed to the new object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual PedidoMobile Build()
        {
            return new PedidoMobile(
                GetHashCode(),
                IdServidorBuild,
                IdPedidoBuild,
                ClienteNomeBuild,
                ClienteDocumentoBuild,
                DataHoraBuild,
                AcrescimoBuild,
                AcrescimoDigitadoBuild,
                DescontoBuild,
                ValorTotalBuild,
                ObservacaoBuild,
                FreteBuild,
                ModalidadeFreteCodigoBuild,
                TransportadoraReferenciaBuild,
                Itens,
                Pagamentos,
                DadosVeiculoBuild,
                ComissaoSubsidiadaBuild,
                OrigemPedirMenuBuild,
                IndicadorOperacaoConsumidorFinalBuild,
                IndicadorPresencaCompradorBuild,
                ObjetoMovimentacaoBuild,
                AnimalMovimentacaoBuild,
                TecnicoReferenciaBuild,
                MovimentacoesReferenciadas,
                ConsumidorFinalBuild,
                ComissaoSubsidiadaBuild,
                CodigoIndicadorDanfeBuild,
                DataPrevisaoEntregaBuild,
                Parcelas,
                DataValidadeBuild
            );
        }

        /// <summary>
        /// Starts a builder chain from the parameterless constructor; the Com methods are then
        /// called on the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PedidoMobile Criar()
        {
            return new PedidoMobile();
        }

        /// <summary>
        /// Reference strings such as this one pass through Sanitize before they are stored, while
        /// the identifiers, names, document and notes set further down are stored exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComTransportadoraReferencia(string transportadoraReferencia)
        {
            TransportadoraReferenciaBuild = transportadoraReferencia.Sanitize();
            return (PedidoMobile) this;
        }

        /// <summary>
        /// No sign or range check is made, so any decimal, negative values included, reaches Build
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComFrete(decimal frete)
        {
            FreteBuild = frete;
            return (PedidoMobile)this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComModalidadeFreteCodigo(int modalidadeFreteCodigo)
        {
            ModalidadeFreteCodigoBuild = modalidadeFreteCodigo;
            return (PedidoMobile)this;
        }

        /// <summary>
        /// Build passes this flag and IndicadorOperacaoConsumidorFinalBuild as separate arguments,
        /// so setting one does not set the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComConsumidorFinal(bool consumidorFinal)
        {
            ConsumidorFinalBuild = consumidorFinal;
            return (PedidoMobile)this;
        }

        /// <summary>
        /// Stored without Sanitize, unlike the reference setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComIdPedido(string idpedido)
        {
            IdPedidoBuild = idpedido;
            return (PedidoMobile) this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComClienteNome(string clientenome)
        {
            ClienteNomeBuild = clientenome;
            return (PedidoMobile) this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComClienteDocumento(string clientedocumento)
        {
            ClienteDocumentoBuild = clientedocumento;
            return (PedidoMobile) this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComObservacao(string observacao)
        {
            ObservacaoBuild = observacao;
            return (PedidoMobile) this;
        }

        /// <summary>
        /// ComAcrescimo and ComAcrescimoDigitado fill separate pending values, and Build passes
        /// both, so setting one leaves the other unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComAcrescimo(decimal acrescimo)
        {
            AcrescimoBuild = acrescimo;
            return (PedidoMobile) this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComAcrescimoDigitado(decimal acrescimo)
        {
            AcrescimoDigitadoBuild = acrescimo;
            return (PedidoMobile) this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComDesconto(decimal desconto)
        {
            DescontoBuild = desconto;
            return (PedidoMobile) this;
        }

        /// <summary>
        /// Codes that are zero or negative fall back to 1. For example, 0 or -2 are stored as 1,
        /// while 3 stays 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComEspeciePagamentoCodigo(int especiepagamentocodigo)
        {
            EspeciePagamentoCodigoBuild = especiepagamentocodigo > 0 ? especiepagamentocodigo : 1;
            return (PedidoMobile)this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComDataHora(DateTime datahora)
        {
            DataHoraBuild = datahora;
            return (PedidoMobile) this;
        }

        /// <summary>
        /// DateTime is a value type, so the stored date cannot be changed later through the
        /// caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComDataPrevisaoEntrega(DateTime dataprevisaoentrega)
        {
            DataPrevisaoEntregaBuild = dataprevisaoentrega;
            return (PedidoMobile)this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComDataValidade(DateTime dataValidade)
        {
            DataValidadeBuild = dataValidade;
            return (PedidoMobile) this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComClienteReferencia(string clientereferencia)
        {
            ClienteReferenciaBuild = clientereferencia.Sanitize();

            return (PedidoMobile) this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComTabelaPrecoReferencia(string tabelaprecoreferencia)
        {
            TabelaPrecoReferenciaBuild = tabelaprecoreferencia.Sanitize();

            return (PedidoMobile) this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComFormaPagamentoReferencia(string formapagamentoreferencia)
        {
            FormaPagamentoReferenciaBuild = formapagamentoreferencia.Sanitize();

            return (PedidoMobile) this;
        }

        /// <summary>
        /// A null, empty or whitespace-only reference is replaced with the string form of
        /// Guid.Empty and never reaches Sanitize; any other value is sanitized like the other
        /// references.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComContaReferencia(string contareferencia)
        {
            ContaReferenciaBuild = contareferencia.IsNullOrWhiteSpace() ? Guid.Empty.ToString() : contareferencia.Sanitize();
            
            return (PedidoMobile) this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComVendedorReferencia(string vendedorReferencia)
        {
            VendedorReferenciaBuild = vendedorReferencia.Sanitize();

            return (PedidoMobile) this;
        }
        
        /// <summary>
        /// Stores the items and ends the chain: the returned order is the new instance from Build,
        /// not this one, so settings made afterwards on this instance are not seen by the returned
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComItens(IEnumerable<IPedidoItemMobile> itens)
        {
            Itens = itens;
            return Build();
        }

        /// <summary>
        /// Troco reads Pagamentos, so the payments stored here determine the change this instance
        /// reports; the method then returns a newly built order, as ComItens does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComPagamentos(IEnumerable<IPedidoPagamentoMobile> pagamentos)
        {
            Pagamentos = pagamentos;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComDadosVeiculo(DadosVeiculoMaquinaEquipamento dadosveiculo)
        {
            DadosVeiculoBuild = dadosveiculo;
            return (PedidoMobile)this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComObjetoMovimentacao(ObjetoMovimentacaoMobile objetoMovimentacao)
        {
            ObjetoMovimentacaoBuild = objetoMovimentacao;
            return (PedidoMobile)this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComAnimalMovimentacao(AnimalMovimentacaoMobile animalMovimentacao)
        {
            AnimalMovimentacaoBuild = animalMovimentacao;
            return (PedidoMobile)this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComTecnicoReferencia(string tecnicoReferencia)
        {
            TecnicoReferenciaBuild = tecnicoReferencia.Sanitize();
            return (PedidoMobile) this;
        }

        /// <summary>
        /// Like the other collection setters, this returns a newly built order rather than this
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComMovimentacoesReferenciadas(
            IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas.MovimentacaoReferenciada> movimentacoesReferenciadas)
        {
            MovimentacoesReferenciadas = movimentacoesReferenciadas;
            return Build();
        }

        /// <summary>
        /// Build passes this one value for both of its ComissaoSubsidiada arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComComissaoSubsidiada(bool comissaoSubsidiada)
        {
            ComissaoSubsidiadaBuild = comissaoSubsidiada;
            return (PedidoMobile) this;
        }

        /// <summary>
        /// Stored as given and passed to Build alongside ComissaoSubsidiadaBuild.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComOrigemPedirMenu(bool origemPedirMenu)
        {
            OrigemPedirMenuBuild = origemPedirMenu;
            return (PedidoMobile)this;
        }


        /// <summary>
        /// Stored without Sanitize; in Build it becomes the second constructor argument, right
        /// after the hash code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComIdServidor(string idServidor)
        {
            IdServidorBuild = idServidor;
            return (PedidoMobile)this;
        }

        /// <summary>
        /// Sets Parcelas and then builds a new order, in the same way as the other collection
        /// setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComParcelas(IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas.ParcelaMobile> parcelas)
        {
            Parcelas = parcelas;
            return Build();
        }

        /// <summary>
        /// Stored as given with no range check, unlike ComEspeciePagamentoCodigo, which replaces
        /// codes that are not positive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile ComCodigoIndicadorDanfe(int codigoIndicadorDanfe)
        {
            CodigoIndicadorDanfeBuild = codigoIndicadorDanfe;
            return (PedidoMobile)this;
        }
    }
}
