/*
 * Builds the normal-CT-e section of an outgoing CT-e from a ConhecimentoTransporteEletronico
 * aggregate, as an extension method that returns null unless the CT-e type is Normal or
 * Redespachante. Each part of the section is built on its own through the fluent Criar().Com...
 * builders and then joined in the final return: cargo, related fiscal documents, previous
 * documents, road modal, substitution, globalized notes and linked multimodal services. Optional
 * parts stay null when their source data is missing.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.DocAnteriores;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfCteSubs;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfDocumentos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InfCteNormProjection
    {
        public static InfCTeNorm MorfarInfCteNorm(this ConhecimentoTransporteEletronico cte)
        {
            // Complemento and every other type fall through to null, so callers must handle a
            // missing section.
            if(cte.Tipo != TipoCte.Normal && cte.Tipo != TipoCte.Redespachante)
                return null;

            // The measurement-unit enum is cast to int and formatted with at least two digits. For
            // example, 3 becomes "03" and 12 stays "12".
            var carga = InfCarga.Criar()
                .ComValorCarga(cte.ValorCarga)
                .ComProdutoPredominante(cte.ProdutoPredominante)
                .ComOutrasCaracteristicas(cte.OutraCaracteristicaCarga.RetornarDescricao())
                .ComInformacaoQuantidade(cte.QuantidadesCarga.Select(x=> InfQ.Criar()
                    .ComCodigoUnidadeMedida(( (int)x.UnidadeMedidaCarga).ToString("00"))
                    .ComQuantidadeCarga(x.Quantidade)
                    .ComTipoMedida(x.TipoMedida)).ToList())
                .ComValorCargaAverbacao(cte.ValorAverbacao);

            // The documents group is null for RedespachoIntermediario service. Otherwise the notes
            // are split into three disjoint lists: IsOutros decides first, then IsNFe. A note
            // flagged both IsNFe and IsOutros goes only to InfOutros. A note with neither flag
            // goes to InfNF.
            var documento = cte.TipoServico != TipoServicoCTe.RedespachoIntermediario ? InfDoc.Criar()
                .ComInformacaoNF(cte.NotasFiscaisEletronicas.Where(y=> !y.IsNFe && !y.IsOutros).Select(x=> InfNF.Criar()
                    .ComPin(x.PinSuframa.IsEmptyUseNull())
                    .ComDataPrevisao(x.DataPrevistaEntrega)
                    .ComDataEmissao(x.DataEmissao)
                    .ComCfopPredominante(x.CfopPredominante)
                    .ComModelo(x.Modelo)
                    .ComSerie(x.Serie)
                    .ComNumero(x.Numero)
                    .ComValorBaseCalculoIcms(x.ValorBaseCalculoIcms)
                    .ComValorTotalIcms(x.ValorTotalIcms)
                    .ComValorBaseCalculoIcmsSt(x.ValorBaseCalculoIcmsSt)
                    .ComValorTotalIcmsSt(x.ValorTotalIcmsSt)
                    .ComValorTotalProdutos(x.ValorTotalProdutos)
                    .ComValorTotalNota(x.ValorTotalNota)
                    .ComPesoTotal(x.PesoTotal)).ToList())
                .ComInformacaoNFe(cte.NotasFiscaisEletronicas.Where(y=> y.IsNFe && !y.IsOutros).Select(x=> InfNFe.Criar()
                    .ComChave(x.ChaveAcesso)
                    .ComPin(x.PinSuframa.IsEmptyUseNull())
                    .ComDataPrevisao(x.DataPrevistaEntrega)).ToList())
                .ComInformacaoOutros(cte.NotasFiscaisEletronicas.Where(y => y.IsOutros).Select(x => InfOutros.Criar()
                    .ComTipoDocumentoOriginario((int)x.TipoDocumentoOriginario)
                    .ComDescricaoOutros(x.DescricaoOutros)
                    .ComNumero(x.Numero)
                    .ComDataEmissao(x.DataEmissao)
                    .ComValorTotalNota(x.ValorTotalNota)
                    .ComDataPrevisao(x.DataPrevistaEntrega)).ToList()) : null;

            // A single IdDocAnt holds the keys of all previous documents. This same instance is
            // attached to every emitter below. With two previous documents, each of the two
            // emitter entries lists both keys.
            var idDocAnt = IdDocAnt.Criar()
                .ComIdentificacaoDocumentoAnteriorEletronico(cte.DocumentosAnteriores.Select(x=> IdDocAntEle.Criar().ComChaveCTe(x.ChaveAcesso)).ToList());

            // One emitter entry is made per previous document, so the same issuer appears again
            // for each of its documents. The block is null when the list is empty.
            var docAnterior = cte.DocumentosAnteriores.Any() ? DocAnt.Criar()
                .ComEmitenteDocumentoAnterior(cte.DocumentosAnteriores.Select(x=> EmiDocAnt.Criar()
                    .ComDocumento(x.Emissor.CpfCnpj)
                    .ComIe(x.Emissor.Ie)
                    .ComUf(x.Emissor.EnderecoPrincipal.ObterSiglaUf())
                    .ComNome(x.Emissor.Nome)
                    .ComIdentificacaoDocumentoAnterior(idDocAnt)).ToList()) : null;

            // The road modal is built for every CT-e that passes the type check. cte.Modal is read
            // twice through To<Rodoviario>(), so it must hold road data.
            var rodo = Rodo.Criar()
                .ComRntrc(cte.Modal.To<Rodoviario>().Rntrc.PreencherComCaractereEsquerda(8,'0'))
                .ComOrdemColeta(cte.Modal.To<Rodoviario>().OrdensColeta.Select(x=> Occ.Criar()
                    .ComSerie(x.Serie)
                    .ComNumeroOrdemColeta(x.Numero)
                    .ComDataEmissao(x.DataEmissao)
                    .ComEmissaoOrdemColeta(EmiOcc.Criar()
                        .ComCnpj(x.Cnpj)
                        .ComCodigoInterno(x.CodigoInterno.IsEmptyUseNull())
                        .ComIe(x.Ie)
                        .ComUf(x.Uf)
                        .ComTelefone(x.Telefone.ApenasNumeros()))).ToList());

            // The substitution block exists only when a substituted key is present. The
            // tomador-change indicator is "1" when the flag is set and null otherwise.
            var docSub = !string.IsNullOrEmpty(cte.ChaveAcessoSubstituido) ? InfCteSub.Criar()
                .ComChaveCte(cte.ChaveAcessoSubstituido.IsEmptyUseNull())
                .ComIndicadorAlteracaoTomador(cte.IsSubstituidoTomadorDiferente ? "1" : null)
                .ComChaveCteAnulacao(cte.ChaveAcessoSubstituidoAnulacao.IsEmptyUseNull()) : null;
            // The globalized block is included only when the observation text is non-empty.
            var glob = !string.IsNullOrEmpty(cte.ObservacoesCteGlobalizado) ? InfGlobalizado.Criar()
                .ComObservacaoGlobalizado(cte.ObservacoesCteGlobalizado) : null;

            // The linked-services block is null when there are no multimodal services. Otherwise
            // it holds one key per service.
            var vinc = cte.ServicosMultimodal.Any() ? InfServVinc.Criar()
                .ComInfCTeMultimodal(cte.ServicosMultimodal.Select(x=> InfCTeMultimodal.Criar().ComChave(x.ChaveAcesso)).ToList()) : null;

            // Null parts are passed through to the builder unchanged. The modal version is fixed
            // at "4.00".
            return InfCTeNorm.Criar().ComInformacaoCarga(carga).ComInformacaoDocumento(documento).ComDocumentoAnterior(docAnterior)
                .ComInformacaoModal(InfModal.Criar().ComVersaoModal("4.00").ComModal(rodo)).ComInformacaoGlobalizado(glob).ComInformacaoCteSubstituicao(docSub).ComInformacaoServicoMultimodal(vinc);
        }
    }
}
