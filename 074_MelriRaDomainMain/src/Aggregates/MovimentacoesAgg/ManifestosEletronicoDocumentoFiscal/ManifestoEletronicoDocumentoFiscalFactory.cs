/*
 * Collects the values for an electronic fiscal manifest entity through a chain of setter calls,
 * then builds the entity with one constructor call. Each Setar or Adicionar method overwrites one
 * private field and returns the same factory instance, so the calls can be chained in any order
 * before Criar. Criar reads all the fields at once and passes them to the
 * ManifestoEletronicoDocumentoFiscal constructor, together with the Versao and Id inherited from
 * the base factory. Any field that was never set reaches the constructor with its type's default
 * value.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.MDFe.Helpers;
using MelriRa.Infrastructure.Crosscutting.MDFe.Objetos;
using MelriRa.Infrastructure.Crosscutting.TiposMDFe;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    /// <summary>
    /// State lives in instance fields. If one instance is reused for a second Criar call, it still
    /// carries every value from the first build unless each value is set again.
    /// </summary>
    public class ManifestoEletronicoDocumentoFiscalFactory : FactoryEntityBase<ManifestoEletronicoDocumentoFiscalFactory>
    {
        /// <summary>
        /// Unset fields keep their type defaults: ObjectId fields stay at the default ObjectId,
        /// numbers stay 0, DateTime fields stay DateTime.MinValue, and reference-typed fields stay
        /// null.
        /// </summary>
        private ObjectId _empresareferencia;
        /// <summary>
        /// Emitter and carrier types are plain ints with no range check here, so whatever code the
        /// caller passes reaches the constructor unchanged.
        /// </summary>
        private int _tipoemitente;
        private int _tipotransportador;
        private long _numero;
        private ObjectId _sequenciamovimentacaoreferencia;
        private UF _ufInicial;
        private UF _ufFinal;
        private DateTime _dataHoraEmissao;
        private DateTime _dataHoraInicioViagem;
        private decimal _valorcarga;
        private string _unidadepesobruto;
        private decimal _totalpesobruto;
        /// <summary>
        /// Each collection field stays null until its Adicionar method runs. After that it holds
        /// whatever ToListEmptyWhenNull returns for the argument.
        /// </summary>
        private IEnumerable<string> _lacresMDFe;
        private IEnumerable<Municipio> _municipioscarregamento;
        private IEnumerable<Percurso> _percursos;
        private IModal _modal;
        private IEnumerable<Descarregamento> _descarregamentos;
        private IEnumerable<Seguro> _seguros;
        private string _informacoesadicionais;
        private string _informacoescomplementares;
        private IEnumerable<string> _documentosAutorizadosObterXml;
        private string _nomeUsuario;
        private string _serie;
        private IEnumerable<string> _documentosReferenciados;
        private ProdutoPredominante _produtoPredominante;
        private IEnumerable<PagamentoMdfe> _pagamentos;

        /// <summary>
        /// Every setter replaces the previous value and returns this, which makes chains such as
        /// SetarNumero(12).SetarSerie(s).Criar() possible.
        /// </summary>
        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarEmpresareferencia(ObjectId empresareferencia)
        {
            _empresareferencia = empresareferencia;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarTipoEmitente(int tipoemitente)
        {
            _tipoemitente = tipoemitente;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarTipoTransportador(int tipotransportador)
        {
            _tipotransportador = tipotransportador;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarNumero(long numero)
        {
            _numero = numero;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarSequenciamovimentacaoreferencia(ObjectId sequenciamovimentacaoreferencia)
        {
            _sequenciamovimentacaoreferencia = sequenciamovimentacaoreferencia;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarUfInicial(UF ufinicial)
        {
            _ufInicial = ufinicial;
            return this;
        }


        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarUfFinal(UF uffinal)
        {
            _ufFinal = uffinal;
            return this;
        }


        /// <summary>
        /// Emission time and trip-start time are stored independently, and no ordering between them
        /// is enforced before Criar.
        /// </summary>
        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            _dataHoraEmissao = dataHoraEmissao;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarDataHoraInicioViagem(DateTime dataHoraInicioViagem)
        {
            _dataHoraInicioViagem = dataHoraInicioViagem;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarValorCarga(decimal valorcarga)
        {
            _valorcarga = valorcarga;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarUnidadePesoBruto(string unidadepesobruto)
        {
            _unidadepesobruto = unidadepesobruto;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarTotalPesoBruto(decimal totalpesobruto)
        {
            _totalpesobruto = totalpesobruto;
            return this;
        }


        /// <summary>
        /// This replaces any earlier seals instead of appending to them, so calling it twice keeps
        /// only the second sequence; the other Adicionar methods behave the same way.
        /// </summary>
        public virtual ManifestoEletronicoDocumentoFiscalFactory AdicionarLacresMDFe(IEnumerable<string> lacresmdfe)
        {
            _lacresMDFe = lacresmdfe.ToListEmptyWhenNull();
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory AdicionarMunicipiosCarregamento(IEnumerable<Municipio> municipioscarregamento)
        {
            _municipioscarregamento = municipioscarregamento.ToListEmptyWhenNull();
            return this;
        }


        public virtual ManifestoEletronicoDocumentoFiscalFactory AdicionarPercursos(IEnumerable<Percurso> percursos)
        {
            _percursos = percursos.ToListEmptyWhenNull();
            return this;
        }


        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarModal(IModal modal)
        {
            _modal = modal;
            return this;
        }


        public virtual ManifestoEletronicoDocumentoFiscalFactory AdicionarDescarregamentos(IEnumerable<Descarregamento> descarregamentos)
        {
            _descarregamentos = descarregamentos.ToListEmptyWhenNull();
            return this;
        }


        public virtual ManifestoEletronicoDocumentoFiscalFactory AdicionarSeguros(IEnumerable<Seguro> seguros)
        {
            _seguros = seguros.ToListEmptyWhenNull();
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarInformacoesadicionais(string informacoesadicionais)
        {
            _informacoesadicionais = informacoesadicionais;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarInformacoesComplementares(string informacoescomplementares)
        {
            _informacoescomplementares = informacoescomplementares;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory AdicionarDocumentosAutorizadosObterXml(IEnumerable<string> documentosautorizadosobterxml)
        {
            _documentosAutorizadosObterXml = documentosautorizadosobterxml.ToListEmptyWhenNull();
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory AdicionarDocumentosReferenciados(IEnumerable<string> documentosReferenciados)
        {
            _documentosReferenciados = documentosReferenciados.ToListEmptyWhenNull();
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarSerie(string serie)
        {
            _serie = serie;
            return this;
        }

        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarProdutoPredominante(ProdutoPredominante produtoPredominante)
        {
            _produtoPredominante = produtoPredominante;
            return this;
        }

        /// <summary>
        /// Payments are stored exactly as passed, without ToListEmptyWhenNull. A null argument, or
        /// never calling this method, leaves the constructor with null payments.
        /// </summary>
        public virtual ManifestoEletronicoDocumentoFiscalFactory SetarPagamentos(IEnumerable<PagamentoMdfe> pagamentos)
        {
            _pagamentos = pagamentos;
            return this;
        }

        /// <summary>
        /// Argument order follows the constructor, not the field order: the user name comes first,
        /// serie is passed right after numero, and Versao and Id close the list. Swapping two
        /// same-typed arguments, such as the two UFs or the two DateTimes, would still compile but
        /// would build a wrong manifest.
        /// </summary>
        public virtual ManifestoEletronicoDocumentoFiscal Criar()
        {
            return new ManifestoEletronicoDocumentoFiscal(_nomeUsuario,_empresareferencia, _tipoemitente, _tipotransportador, _numero, _serie, _sequenciamovimentacaoreferencia, _ufInicial, _ufFinal, _dataHoraEmissao, _dataHoraInicioViagem, _valorcarga, _unidadepesobruto, _totalpesobruto, _lacresMDFe, _municipioscarregamento, _percursos, _modal,_descarregamentos,_seguros,_informacoesadicionais,_informacoescomplementares,_documentosAutorizadosObterXml,_documentosReferenciados,_produtoPredominante,_pagamentos,this.Versao,Id);
        }

    }
}
