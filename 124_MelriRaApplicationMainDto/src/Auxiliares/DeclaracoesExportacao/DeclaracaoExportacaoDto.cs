/*
 * Holds the data of one export declaration: its document type and number, registration, shipment
 * and endorsement numbers and dates, a country, and the outgoing electronic invoices tied to it.
 * Every reference field starts as an empty list or a fresh object, so a new instance has nothing
 * null until a caller assigns null. Each date starts as the day of construction. Each Tipos* list
 * carries options, and the matching Tipo* property carries the one chosen.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao
{
    /// <summary>
    /// KnownType lets a data contract serializer accept a DeclaracaoExportacaoDtoNull wherever this
    /// type is declared.
    /// </summary>
    [KnownType(typeof(DeclaracaoExportacaoDtoNull))]
    public class DeclaracaoExportacaoDto : EntityDto
    {
        private IEnumerable<CodigoDescricaoDto> tiposDocumentoExportacao = new List<CodigoDescricaoDto>();
        private CodigoDescricaoDto tipoDocumentoExportacao = new CodigoDescricaoDto();
        private string numero = string.Empty;
        /// <summary>
        /// The default is today's date at midnight, taken when the instance is constructed, not
        /// when it is serialized or saved.
        /// </summary>
        public virtual DateTime Data { get; set; } = DateTime.Today;
        /// <summary>
        /// This list is not virtual, unlike the chosen-value properties, so a subclass can override
        /// the selection but not the list of options.
        /// </summary>
        public IEnumerable<CodigoDescricaoDto> TiposDocumentoExportacao
        {
            get => tiposDocumentoExportacao;
            set => tiposDocumentoExportacao = value;
        }
        public virtual CodigoDescricaoDto TipoDocumentoExportacao
        {
            get => tipoDocumentoExportacao;
            set => tipoDocumentoExportacao = value;
        }
        public virtual string Numero
        {
            get => numero;
            set => numero = value;
        }
        private IEnumerable<CodigoDescricaoDto> tiposNaturezaExportacao = new List<CodigoDescricaoDto>();
        private CodigoDescricaoDto tipoNaturezaExportacao = new CodigoDescricaoDto();
        private string numeroRegistro = string.Empty;
        public virtual DateTime DataRegistro { get; set; } = DateTime.Today;
        private string numeroConhecimentoEmbarque = string.Empty;
        /// <summary>
        /// DataConhecimentoEmbarque, DataAverbacao and DataRegistro above all default to the
        /// construction day, as Data does.
        /// </summary>
        public virtual DateTime DataConhecimentoEmbarque { get; set; } = DateTime.Today;
        public virtual DateTime DataAverbacao { get; set; } = DateTime.Today;
        private IEnumerable<CodigoDescricaoDto> tiposConhecimentoEmbarque = new List<CodigoDescricaoDto>();
        private CodigoDescricaoDto tipoConhecimentoEmbarque = new CodigoDescricaoDto();
        /// <summary>
        /// Pais starts as a PaisDtoNull instance instead of null, so it can be read without a null
        /// check until a caller sets null.
        /// </summary>
        private PaisDto pais = new PaisDtoNull();
        /// <summary>
        /// This is an empty List of MovimentacaoDtoNull. It is exposed as
        /// IEnumerable&lt;MovimentacaoDto&gt; through covariance and holds no elements.
        /// </summary>
        private IEnumerable<MovimentacaoDto> notasFiscaisEletronicasSaidaExportacao = new List<MovimentacaoDtoNull>();
        public IEnumerable<CodigoDescricaoDto> TiposNaturezaExportacao { get => tiposNaturezaExportacao; set => tiposNaturezaExportacao = value; }
        public virtual CodigoDescricaoDto TipoNaturezaExportacao { get => tipoNaturezaExportacao; set => tipoNaturezaExportacao = value; }
        public virtual string NumeroRegistro { get => numeroRegistro; set => numeroRegistro = value; }
        public virtual string NumeroConhecimentoEmbarque { get => numeroConhecimentoEmbarque; set => numeroConhecimentoEmbarque = value; }
        public IEnumerable<CodigoDescricaoDto> TiposConhecimentoEmbarque { get => tiposConhecimentoEmbarque; set => tiposConhecimentoEmbarque = value; }
        public virtual CodigoDescricaoDto TipoConhecimentoEmbarque { get => tipoConhecimentoEmbarque; set => tipoConhecimentoEmbarque = value; }
        public virtual PaisDto Pais { get => pais; set => pais = value; }
        public virtual IEnumerable<MovimentacaoDto> NotasFiscaisEletronicasSaidaExportacao { get => notasFiscaisEletronicasSaidaExportacao; set => notasFiscaisEletronicasSaidaExportacao = value; }
    }
}
