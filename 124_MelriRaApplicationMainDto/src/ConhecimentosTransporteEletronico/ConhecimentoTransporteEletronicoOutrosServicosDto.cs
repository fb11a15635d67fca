/*
 * Holds the other-services part of an electronic transport document: service description,
 * quantity, referenced documents, insurance, route, federal tax and road data. Collections start
 * as empty sequences and the two nested objects as new instances, so reads yield no null by
 * default. The Null subclass returns fixed blank values instead of stored ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    [KnownType(typeof(ConhecimentoTransporteEletronicoOutrosServicosDtoNull))]
    public class ConhecimentoTransporteEletronicoOutrosServicosDto
    {
        public virtual string ServicoPrestado { get { return csg; } set { csg = value; } }
        private string csg = string.Empty;
        public virtual decimal Quantidade { get; set; }

        public virtual IEnumerable<DocumentoReferenciadoDto> DocumentosReferenciados { get { return csh; } set { csh = value; } }
        private IEnumerable<DocumentoReferenciadoDto> csh = Enumerable.Empty<DocumentoReferenciadoDto>();

        public virtual IEnumerable<InformacaoSeguroDto> Seguros { get { return csi; } set { csi = value; } }
        private IEnumerable<InformacaoSeguroDto> csi = Enumerable.Empty<InformacaoSeguroDto>();

        public virtual IEnumerable<PercursoDto> Percursos { get { return csj; } set { csj = value; } }
        private IEnumerable<PercursoDto> csj = Enumerable.Empty<PercursoDto>();

        public virtual ImpostoFederalDto ImpostoFederal { get { return csk; } set { csk = value; } }
        private ImpostoFederalDto csk = new ImpostoFederalDto();

        public virtual RodoviarioOutrosServicosDto RodoviarioOutrosServicos { get { return csl; } set { csl = value; } }
        private RodoviarioOutrosServicosDto csl = new RodoviarioOutrosServicosDto();

        /// <summary>
        /// Lists the state abbreviation of each route entry, joined by comma and space; for
        /// example, entries SP then MG give "SP, MG", and an empty route gives "".
        /// </summary>
        public string PercursosToText => string.Join(", ", Percursos.Select(x => x.Uf.Sigla));
    }

    public class ConhecimentoTransporteEletronicoOutrosServicosDtoNull : ConhecimentoTransporteEletronicoOutrosServicosDto
    {
        /// <summary>
        /// A new object is built on every read, so changes made to the returned instance are lost
        /// on the next get, and values written through the setters inherited from the base never
        /// show up here.
        /// </summary>
        public override RodoviarioOutrosServicosDto RodoviarioOutrosServicos => new RodoviarioOutrosServicosDto();
        public override IEnumerable<PercursoDto> Percursos => Enumerable.Empty<PercursoDto>();
        public override ImpostoFederalDto ImpostoFederal => new ImpostoFederalDto();
        public override string ServicoPrestado => string.Empty;
        public override decimal Quantidade => 0m;
        public override IEnumerable<DocumentoReferenciadoDto> DocumentosReferenciados => Enumerable.Empty<DocumentoReferenciadoDto>();
        public override IEnumerable<InformacaoSeguroDto> Seguros => Enumerable.Empty<InformacaoSeguroDto>();
    }
}
