/*
 * Builds the TX2 text for a service invoice (NotaFiscalServico). Callers set the inputs through
 * chained Setar methods, each of which stores one field and returns the same instance, and then
 * call Criar. Criar passes the stored values to one of two lot projections, national or municipal,
 * and hands that lot to the matching ArquivoTX2 generator. Each Setar call overwrites its field,
 * so the last value set before Criar wins. Any field never set keeps its default (null or false),
 * which means skipping SetarIsNacional selects the municipal path.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public class ArquivoTX2Factory
    {
        /// <summary>
        /// The fields below are read only by Criar; they are not validated when they are set.
        /// </summary>
        NotaFiscalServico _notaFiscalServico;
        bool _ambienteHomologacao;
        PadraoNfse _padraoNfse;
        bool _deveQuebrarLinhaDiscriminacaoServico;
        bool _imprimirDadosPagamentoNaDiscriminacaoServico;
        NFe _configuracaoNFeServidor;
        bool _isNacional;

        public ArquivoTX2Factory SetarNotaFiscalServico(NotaFiscalServico notaFiscalServico)
        {
            _notaFiscalServico = notaFiscalServico;
            return this;
        }

        public ArquivoTX2Factory SetarAmbienteHomologacao(bool ambienteHomologacao)
        {
            _ambienteHomologacao = ambienteHomologacao;
            return this;
        }

        public ArquivoTX2Factory SetarPadraoNfse(PadraoNfse padraoNfse)
        {
            _padraoNfse = padraoNfse;
            return this;
        }

        public ArquivoTX2Factory SetarDeveQuebrarLinhaDiscriminacaoServico(bool deveQuebrarLinhaDiscriminacaoServico)
        {
            _deveQuebrarLinhaDiscriminacaoServico = deveQuebrarLinhaDiscriminacaoServico;
            return this;
        }

        public ArquivoTX2Factory SetarImprimirDadosPagamentoNaDiscriminacaoServico(bool imprimirDadosPagamentoNaDiscriminacaoServico)
        {
            _imprimirDadosPagamentoNaDiscriminacaoServico = imprimirDadosPagamentoNaDiscriminacaoServico;
            return this;
        }

        public ArquivoTX2Factory SetarConfiguracaoNFeServidor(NFe configuracaoNFeServidor)
        {
            _configuracaoNFeServidor = configuracaoNFeServidor;
            return this;
        }
        public ArquivoTX2Factory SetarIsNacional(bool isNacional)
        {
            _isNacional = isNacional;
            return this;
        }

        /// <summary>
        /// The two paths do not read the same fields, so a setting that matters on one path can
        /// have no effect on the other.
        /// </summary>
        public string Criar()
        {
            // On the national path the stored _padraoNfse is ignored in favour of
            // PadraoNfse.Nacional, and _deveQuebrarLinhaDiscriminacaoServico is not passed at all.
            if(_isNacional)
                return Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica.ArquivoTX2Nacional.Criar(LoteNFSeNacionalProjection.MorfarLoteTX2Nacional(
                                                                                                            _notaFiscalServico,
                                                                                                            _ambienteHomologacao,
                                                                                                            PadraoNfse.Nacional,
                                                                                                            _imprimirDadosPagamentoNaDiscriminacaoServico,
                                                                                                            _configuracaoNFeServidor));

            // This path dereferences _notaFiscalServico.Empresa.EnderecoPrincipal and
            // _configuracaoNFeServidor directly, so both must be set first. _padraoNfse goes both
            // to the lot projection and to the generator. A missing municipality sends IBGE code 0
            // instead of failing.
            return Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica.ArquivoTX2.Criar(LoteNFSeProjection.MorfarLoteTX2(
                                                                                                _notaFiscalServico,
                                                                                                _ambienteHomologacao,
                                                                                                _padraoNfse,
                                                                                                _deveQuebrarLinhaDiscriminacaoServico,
                                                                                                _imprimirDadosPagamentoNaDiscriminacaoServico,
                                                                                                _configuracaoNFeServidor),
                                                                                                _padraoNfse,
                                                                                                _notaFiscalServico.Empresa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 0,
                                                                                                _configuracaoNFeServidor.GerarCamposReferenteReformaTributariaConsumo,
                                                                                                _configuracaoNFeServidor.TipoAmbiente.Tipo);
        }
    }
}
