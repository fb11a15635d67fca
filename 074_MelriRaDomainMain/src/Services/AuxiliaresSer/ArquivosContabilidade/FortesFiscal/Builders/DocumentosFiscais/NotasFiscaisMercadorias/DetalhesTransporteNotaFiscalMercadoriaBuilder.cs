/*
 * Produces Dtr transport records for a document. Volumes are grouped by numbering, brand and
 * species, and each group becomes one record carrying the summed quantity and weights. Every
 * record names the document's carrier as its participant. As a side effect, Build registers the
 * carrier with ParticipanteBuilder's shared instance, so the carrier appears among the
 * participants only when Build runs after ComDocumentoFiscal on a document that has volumes.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class DetalhesTransporteNotaFiscalMercadoriaBuilder
    {
        private static DetalhesTransporteNotaFiscalMercadoriaBuilder _instance;

        public virtual IMovimentacaoVeiculoTransporte DocumentoFiscal { get; protected set; }

        private DetalhesTransporteNotaFiscalMercadoriaBuilder()
        {
            
        }

        public static DetalhesTransporteNotaFiscalMercadoriaBuilder GetInstance()
        {
            return _instance ?? (_instance = new DetalhesTransporteNotaFiscalMercadoriaBuilder());
        }

        public virtual DetalhesTransporteNotaFiscalMercadoriaBuilder ComDocumentoFiscal(IMovimentacaoVeiculoTransporte documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        public virtual IEnumerable<Dtr> Build()
        {
            // A null document, a missing carrier or an empty volume list gives no records, and the
            // carrier is not registered. Volumes itself must not be null.
            if (DocumentoFiscal?.Transportadora == null || !DocumentoFiscal.Volumes.Any())
                return Enumerable.Empty<Dtr>();

            ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(DocumentoFiscal.Transportadora.PessoaReferencia.ToString());

            // For example, volumes (1, A, CX, qty 2, 10 kg) and (1, A, CX, qty 3, 5 kg) give one
            // record with quantity 5 and gross weight 15. Brand is a grouping key but is not
            // written, so groups that differ only by brand produce records that look alike. Plate
            // and state are null when there is no vehicle.
            return DocumentoFiscal.Volumes.GroupBy(v => new {v.Numeracao, v.Marca, v.Especie}).Select(g => Dtr.Criar()
                .ComCodigoParticipante(DocumentoFiscal.Transportadora.PessoaReferencia.Increment)
                .ComCodigoRntc(null)
                .ComPlacaVeiculo(DocumentoFiscal.Veiculo?.Placa)
                .ComUfPlacaVeiculo(DocumentoFiscal.Veiculo?.Uf.Sigla)
                .ComQuantidade(g.Sum(volume => volume.Quantidade))
                .ComEspecie(g.Key.Especie)
                .ComNumeracao(g.Key.Numeracao)
                .ComPesoBruto(g.Sum(volume => volume.PesoBruto))
                .ComPesoLiquido(g.Sum(volume => volume.PesoLiquido))
                .ComCodigoAutorizacao(null)
                .ComNumeroPasseFiscal(null)
                .ComTemperatura(decimal.Zero)
                .ComNomeMotorista(null)
                .ComCpfMotorista(null)).ToListEmptyWhenNull();
        }


    }
}
