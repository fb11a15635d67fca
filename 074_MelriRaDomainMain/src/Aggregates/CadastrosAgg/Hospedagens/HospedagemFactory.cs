/*
 * Builds a Hospedagem step by step: each Setar method or AdicionarHistoricos stores one value in a
 * private field and returns the same factory, so calls can be chained in any order, and a later
 * call for the same value overwrites the earlier one. Criar then passes every stored value, plus
 * the inherited Ativo, Versao and Id, to the Hospedagem constructor. The constructor seeds the
 * five collection fields with empty lists, so a build that never sets them passes empty
 * collections rather than null. No setter validates its input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    /// <summary>
    /// The generic argument names this class itself as the FactoryEntityBase type, and the base
    /// supplies the Ativo, Versao and Id values that Criar forwards.
    /// </summary>
    public class HospedagemFactory : FactoryEntityBase<HospedagemFactory>
    {
        #region campos privados
                
		/// <summary>
		/// Held as an ObjectId rather than the string the caller passes; the conversion happens
		/// once, in SetarEmpresaReferencia.
		/// </summary>
		private ObjectId _empresaReferencia;
		/// <summary>
		/// Collection fields hold whatever reference their setter receives, so passing null to a
		/// setter replaces the default empty list with null.
		/// </summary>
		private IEnumerable<ClienteComanda> _hospedes;
		private int _numeroSequenciaNumeracao;
		private int _quarto;
		private string _agrupamentoReferencia;
		/// <summary>
		/// DateTime fields that are never set reach Criar as DateTime.MinValue, and int, decimal
		/// and bool fields as 0 or false, since nothing here assigns other defaults.
		/// </summary>
		private DateTime _dataInicio;
		private DateTime _dataFinal;
		private DateTime _previsaoCheckIn;
		private DateTime _previsaoCheckOut;
		private IEnumerable<PeriodoPrecoHospedagem> _valoresDiaria;
		private string _observacao;
		private string _placaVeiculo;
		private SituacaoQuarto _statusHospedagem;
		private bool _cafe;
		private bool _almoco;
		private bool _janta;
		private MotivoViagem _motivoViagem;
		private MeioTransporte _meioTransporte;
		private string _servicoReferencia;
		private string _idReservaHunit;
		private string _idQuartoHunit;
		private int _adultos;
		private int _criancas;
		private decimal _totalPrePagamento;
		private int _quantidadeHospedes;
		/// <summary>
		/// Typed as List, unlike the other collections, because AdicionarHistoricos builds its own
		/// list from the input instead of keeping the caller's reference.
		/// </summary>
		private List<HistoricoHospedagem> _historicos;
		private string _usuario;
		private string _motivoManutencao;
		private IEnumerable<ProdutosConsumidosQuarto> _itensConsumidosQuarto;
		private IEnumerable<IItem> _servicosExtras;
		private long _davOsGerado;
		private string _davOsReferencia;
		private decimal _totalDescontoJaAplicado;
        
        #endregion
        
        #region public methods
    
        /// <summary>
        /// Converts the string through HelperObjectId.TryParseReferencia before storing it, so the
        /// factory keeps the parsed ObjectId and not the raw text.
        /// </summary>
        public virtual HospedagemFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            _empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }
        /// <summary>
        /// Stores the caller's sequence itself; the factory makes no copy, so later changes the
        /// caller makes to a mutable collection are seen by Criar.
        /// </summary>
        public virtual HospedagemFactory SetarHospedes(IEnumerable<ClienteComanda> hospedes)
        {
            _hospedes = hospedes;
            return this;
        }
        public virtual HospedagemFactory SetarNumeroSequenciaNumeracao(int numero)
        {
            _numeroSequenciaNumeracao = numero;
            return this;
        }
        public virtual HospedagemFactory SetarQuarto(int quarto)
        {
            _quarto = quarto;
            return this;
        }
        public virtual HospedagemFactory SetarDataInicialHospedagem(DateTime dataInicio)
        {
            _dataInicio = dataInicio;
            return this;
        }
        public virtual HospedagemFactory SetarDataFinalHospedagem(DateTime dataFinal)
        {
            _dataFinal = dataFinal;
            return this;
        }
        public virtual HospedagemFactory SetarPrevisaoCheckIn(DateTime previsaoCheckIn)
        {
            _previsaoCheckIn = previsaoCheckIn;
            return this;
        }
        public virtual HospedagemFactory SetarPrevisaoCheckOut(DateTime previsaoCheckOut)
        {
            _previsaoCheckOut = previsaoCheckOut;
            return this;
        }
        /// <summary>
        /// Takes the whole set of price periods in one call and replaces any set passed earlier;
        /// nothing here merges them.
        /// </summary>
        public virtual HospedagemFactory SetarValorDiaria(IEnumerable<PeriodoPrecoHospedagem> valoresDiaria)
        {
            _valoresDiaria = valoresDiaria;
            return this;
        }
        public virtual HospedagemFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }
        public virtual HospedagemFactory SetarPlacaVeiculo(string placaVeiculo)
        {
            _placaVeiculo = placaVeiculo;
            return this;
        }
        public virtual HospedagemFactory SetarStatusHospedagem(SituacaoQuarto situacaoQuarto)
        {
            _statusHospedagem = situacaoQuarto;
            return this;
        }
        public virtual HospedagemFactory SetarDavOsGerado(long davOsGerado)
        {
            _davOsGerado = davOsGerado;
            return this;
        }
        public virtual HospedagemFactory SetarDavOsReferencia(string davOsReferencia)
        {
            _davOsReferencia = davOsReferencia;
            return this;
        }
        public virtual HospedagemFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;
            return this;
        }
        public virtual HospedagemFactory SetarCafe(bool cafe)
        {
            _cafe = cafe;
            return this;
        }
        public virtual HospedagemFactory SetarAlmoco(bool almoco)
        {
            _almoco = almoco;
            return this;
        }
        public virtual HospedagemFactory SetarJanta(bool janta)
        {
            _janta = janta;
            return this;
        }
        public virtual HospedagemFactory SetarMotivoViagem(MotivoViagem MotivoViagem)
        {
            _motivoViagem = MotivoViagem;
            return this;
        }
        public virtual HospedagemFactory SetarMeioTransporte(MeioTransporte meioTransporte)
        {
            _meioTransporte = meioTransporte;
            return this;
        }
        /// <summary>
        /// Unlike the plain setters, this one ignores an empty result: if the checked list has no
        /// items, the histories held before the call are left as they were.
        /// </summary>
        public virtual HospedagemFactory AdicionarHistoricos(IEnumerable<HistoricoHospedagem> historicos)
        {
            var historicosVerificado = historicos.ToListEmptyWhenNull();
            // For example, calling this with three histories and then with an empty sequence still
            // leaves the three from the first call in place.
            if (!historicosVerificado.Any())
            {
                return this;
            }
            // A non-empty input replaces, not appends to, the stored histories, and it is copied
            // into a new list, so the factory no longer depends on the caller's collection.
            _historicos = new List<HistoricoHospedagem>(historicosVerificado);
            return this;
        }
        public virtual HospedagemFactory SetarServicoReferencia(string servicoReferencia)
        {
            _servicoReferencia = servicoReferencia;
            return this;
        }
        public virtual HospedagemFactory SetarIdReservaHunit(string idReservaHunit)
        {
            _idReservaHunit = idReservaHunit;
            return this;
        }
        public virtual HospedagemFactory SetarIdQuartoHunit(string idQuartoHunit)
        {
            _idQuartoHunit = idQuartoHunit;
            return this;
        }
        public virtual HospedagemFactory SetarAgrupamentoReferencia(string agrupamentoReferencia)
        {
            _agrupamentoReferencia = agrupamentoReferencia;
            return this;
        }
        public virtual HospedagemFactory SetarAdultos(int adultos)
        {
            _adultos = adultos;
            return this;
        }
        public virtual HospedagemFactory SetarCriancas(int criancas)
        {
            _criancas = criancas;
            return this;
        }
        public virtual HospedagemFactory SetarTotalPrePagamento(decimal totalPrePagamento)
        {
            _totalPrePagamento = totalPrePagamento;
            return this;
        }
        public virtual HospedagemFactory SetarQuantidadeHospedes(int quantidadeHospedes)
        {
            _quantidadeHospedes = quantidadeHospedes;
            return this;
        }
        public virtual HospedagemFactory SetarMotivoManutencao(string motivoManutencao)
        {
            _motivoManutencao = motivoManutencao;
            return this;
        }
        public virtual HospedagemFactory SetarItensConsumidosQuarto(IEnumerable<ProdutosConsumidosQuarto> itensConsumidosQuarto)
        {
            _itensConsumidosQuarto = itensConsumidosQuarto;
            return this;
        }
        public virtual HospedagemFactory SetarServicosExtras(IEnumerable<IItem> servicosExtras)
        {
            _servicosExtras = servicosExtras;
            return this;
        }
        public virtual HospedagemFactory SetarTotalDescontoJaAplicado(decimal totalDescontoJaAplicado)
        {
            _totalDescontoJaAplicado = totalDescontoJaAplicado;
            return this;
        }
        /// <summary>
        /// May be called more than once; each call builds a new Hospedagem from the current field
        /// values, and any collection references not replaced in between are handed to each result.
        /// </summary>
        public virtual Hospedagem Criar()
        {
            // The constructor is positional and its order differs from the field declaration
            // order, for example _davOsGerado comes right after _statusHospedagem and
            // _servicosExtras after _totalDescontoJaAplicado, so adding or moving a value means
            // matching the Hospedagem constructor's parameter list exactly.
            return new Hospedagem(
                _empresaReferencia,
                _numeroSequenciaNumeracao,
                _hospedes,
                _quarto,
                _agrupamentoReferencia,
                _dataInicio,
                _dataFinal,
                _previsaoCheckIn,
                _previsaoCheckOut,
                _valoresDiaria,
                _observacao,
                _placaVeiculo,
                _statusHospedagem,
                _davOsGerado,
                _davOsReferencia,
                _usuario,
                _cafe,
                _almoco,
                _janta,
                _motivoViagem,
                _meioTransporte,
                _historicos,
                _servicoReferencia,
                _idReservaHunit,
                _idQuartoHunit,
                _adultos,
                _criancas,
                _totalPrePagamento,
                _quantidadeHospedes,
                _motivoManutencao,
                _itensConsumidosQuarto,
                _totalDescontoJaAplicado,
                _servicosExtras,
                Ativo,
                Versao,
                Id
            );
        }
        
        #endregion

        /// <summary>
        /// Runs before any setter, so the collection defaults it assigns hold only until a setter
        /// for that collection is called.
        /// </summary>
        public HospedagemFactory()
        {
            // Empty lists here mean Criar passes empty collections for guests, price periods,
            // histories, consumed items and extra services when the caller sets none of them.
            _hospedes = new List<ClienteComanda>();
            _valoresDiaria = new List<PeriodoPrecoHospedagem>();
            _historicos = new List<HistoricoHospedagem>();
            _itensConsumidosQuarto = new List<ProdutosConsumidosQuarto>();
            _servicosExtras = new List<IItem>();
        }
    }
}
