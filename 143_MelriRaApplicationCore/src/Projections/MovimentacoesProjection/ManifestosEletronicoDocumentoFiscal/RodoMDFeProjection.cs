/*
 * Assembles the road-modal Rodo element of an MDF-e from the manifest's modal, its traction
 * vehicle, trailers and seals, together with the issuer's CPF/CNPJ.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class RodoMDFeProjection
    {
        public static Rodo MorfarModal(
            this ManifestoEletronicoDocumentoFiscal mdfe,
            Pessoa emitente)
        {
            // mdfe.Modal is taken as Rodoviario through To<>. emitente must be non-null, because
            // its CpfCnpj is read and stripped twice: once for the traction vehicle and once for
            // the trailers.
            var modalRodo = mdfe.Modal.To<Rodoviario>();

            return Rodo.Criar()
                .ComInfAntt(modalRodo.Morfar(mdfe))
                .ComVeicTracao(modalRodo.Veiculo.Morfar(emitente.CpfCnpj.RemoveCaracteresAlfanumerico()))
                .ComVeicReboque(modalRodo.Reboques.MorfarCollection(emitente.CpfCnpj.RemoveCaracteresAlfanumerico()))
                .ComLacres(modalRodo.Lacres.MorfarLacresCollection());
        }
    }
}
