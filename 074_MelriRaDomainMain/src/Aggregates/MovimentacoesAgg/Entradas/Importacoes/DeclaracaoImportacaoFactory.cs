/*
 * DeclaracaoImportacaoFactory gathers the fields of a DeclaracaoImportacao through chained Setar
 * methods, each of which stores one value and returns the same factory. AdicionarAdicoes supplies
 * the items. Criar hands all fields to the DeclaracaoImportacao constructor, where every check
 * takes place. The factory itself checks nothing and keeps its values after Criar.
 */
using MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio;
using MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes
{
    public class DeclaracaoImportacaoFactory
    {
        /// <summary>
        /// Starting from an empty list means Criar without AdicionarAdicoes still passes a non-null
        /// sequence. The count of 0 then fails the 1 to 100 check in the constructor.
        /// </summary>
        public DeclaracaoImportacaoFactory()
        {
            _listaAdicoes = new List<Adicao>();
        }

        public virtual DeclaracaoImportacaoFactory SetarNumero(string numero)
        {
            _numero = numero;

            return this;
        }

        public virtual DeclaracaoImportacaoFactory SetarData(DateTime data)
        {
            _data = data;

            return this;
        }

        public virtual DeclaracaoImportacaoFactory SetarLocalDesembaraco(string localDesembaraco)
        {
            _localDesembaraco = localDesembaraco;

            return this;
        }

        public virtual DeclaracaoImportacaoFactory SetarUF(UF uF)
        {
            _uf = uF;

            return this;
        }

        public virtual DeclaracaoImportacaoFactory SetarDataDesembaraco(DateTime dataDesembaraco)
        {
            _dataDesembaraco = dataDesembaraco;

            return this;
        }

        public virtual DeclaracaoImportacaoFactory SetarTipoViaTransporte(TipoViaTransporte tipoViaTransporte)
        {
            _tipoViaTransporte = tipoViaTransporte;

            return this;
        }

        public virtual DeclaracaoImportacaoFactory SetarTipoIntermedio(TipoIntermedio tipoIntermedio)
        {
            _tipoIntermedio = tipoIntermedio;

            return this;
        }

        public virtual DeclaracaoImportacaoFactory SetarCodigoExportador(string codigoExportador)
        {
            _codigoExportador = codigoExportador;

            return this;
        }

        /// <summary>
        /// Each call replaces the stored items rather than adding to them, so only the last batch
        /// is used. Calling it with no arguments stores an empty array, which Criar will reject.
        /// </summary>
        public virtual DeclaracaoImportacaoFactory AdicionarAdicoes(params Adicao[] adicoes)
        {
            _listaAdicoes = adicoes;

            return this;
        }

        /// <summary>
        /// Dates never set stay DateTime.MinValue and fail the date checks, and reference fields
        /// never set stay null and fail the null checks.
        /// </summary>
        public virtual DeclaracaoImportacao Criar()
        {
            return new DeclaracaoImportacao(_numero, _data, _localDesembaraco, _uf, _dataDesembaraco, _tipoViaTransporte, _tipoIntermedio, _codigoExportador, _listaAdicoes);
        }

        private IEnumerable<Adicao> _listaAdicoes;
        private string _codigoExportador;
        private DateTime _data;
        private DateTime _dataDesembaraco;
        private string _localDesembaraco;
        private string _numero;
        private TipoIntermedio _tipoIntermedio;
        private TipoViaTransporte _tipoViaTransporte;
        private UF _uf;
    }
}
