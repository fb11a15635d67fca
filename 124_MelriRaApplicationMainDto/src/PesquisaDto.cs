/*
 * Describes a paged search request: a page number, a page size and a polymorphic filter object in
 * Informacao, typed as InformacaoBaseDto. The KnownType attributes tell DataContractSerializer
 * which concrete subclasses may stand in that base-typed member. The serializer can then write and
 * read them with a type hint. Serializing a subclass that is not listed throws a
 * SerializationException.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto
{
    // Any new InformacaoBaseDto subclass sent as a filter needs its own entry here, or
    // serialization of requests that carry it fails.
    [KnownType(typeof(PesquisaRomaneioCargaDto))]
    [KnownType(typeof(PesquisaIndustriaDto))]
    [KnownType(typeof(PesquisaGerenciadorTicketDto))]
    [KnownType(typeof(PesquisaAvancadaOrdemProducaoDto))]
    [KnownType(typeof(PesquisaGestaoBoletoDto))]
    [KnownType(typeof(PesquisaManifestacaoDestinatarioCteDto))]
    [KnownType(typeof(PesquisaGestaoEmpresarialMovimentacaoDto))]
    [KnownType(typeof(PesquisaGestaoEmpresarialMovimentacaoAbastecimentoDto))]
    [KnownType(typeof(PesquisaGestaoEmpresarialFinanceiroDto))]
    [KnownType(typeof(PesquisaManifestacaoDestinatarioDto))]
    [KnownType(typeof(PesquisaGestaoContratoDto))]
    [KnownType(typeof(PesquisaGestaoEmpresarialConhecimentoTransporteEletronicoDto))]
    [KnownType(typeof(PesquisaGrupoMenuDto))]
    [KnownType(typeof(PesquisaRomaneioConhecimentoTransporteEletronicoDto))]
    [KnownType(typeof(PesquisaProdutoServicoResumoDto))]
    [KnownType(typeof(PesquisaDevolucaoDto))]
    [KnownType(typeof(PesquisaProdutoServicoDto))]
    [KnownType(typeof(PesquisaPagarReceberDto))]
    [KnownType(typeof(PesquisaManifestoEletronicoDocumentoFiscalDto))]
    [KnownType(typeof(PesquisaAvancadaConhecimentoTransporteEletronicoDto))]
    [KnownType(typeof(PesquisaConhecimentoTransporteEletronicoDto))]
    [KnownType(typeof(PesquisaControleEntregaDto))]
    [KnownType(typeof(TextoReferenciaDto))]
    [KnownType(typeof(PesquisaGestaoEmpresarialProdutoServicoDto))]
    [KnownType(typeof(PesquisaMovimentacaoCtrcDto))]
    [KnownType(typeof(PesquisaGestaoEmpresarialPessoaDto))]
    [KnownType(typeof(PesquisaPessoaDto))]
    [KnownType(typeof(PesquisaMovimentacaoDto))]
    [KnownType(typeof(PesquisaPagamentoRecebimentoDto))]
    [KnownType(typeof(TextoNumericoDto))]
    [KnownType(typeof(PesquisaAvancadaMovimentacaoDto))]
    [KnownType(typeof(BoleanoTextoDto))]
    public class PesquisaDto
    {
        // Starts null, so code reading the filter must handle a request that sets none.
        private InformacaoBaseDto informacao;
        
        // Page number and page size are short here, while ResultadoDto keeps Tamanho as int;
        // copying a size above 32767 from a result into a request would need a narrowing cast.
        public virtual short Pagina { get; set; }
        
        public virtual short Tamanho { get; set; }
        
        public virtual InformacaoBaseDto Informacao
        {
            get { return informacao; }
            set { informacao = value; }
        }
    }
}
