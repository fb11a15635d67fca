/*
 * Builds the MDF-e road-modal trailer element (VeicReboque) from a domain Reboque. Vehicle data is
 * copied with placa and owner document stripped of separators. The owner block is left out when
 * the owner's document equals the emitter's CPF/CNPJ.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class VeicReboqueMDFeProjection
    {
        /// <summary>
        /// cpfCnpjEmitente must be non-null and already in the stripped form, because it is
        /// compared by exact string equality.
        /// </summary>
        public static VeicReboque Morfar(this Reboque reboque, string cpfCnpjEmitente)
        {
            // A missing owner yields an empty string here, so the comparison below can still run.
            string cpfCnpjProprietario = reboque.Proprietario?.Documento.RemoveCaracteresAlfanumerico() ?? string.Empty;

            // The body type enum is written as a two-digit number: a value of 2 becomes "02". The
            // port scheduling code goes through IsEmptyUseNull, and Prop is null when the owner
            // matches the emitter.
            VeicReboque veicReboque = VeicReboque.Criar()
              .ComPlaca(reboque.Veiculo.Placa.RemoverPontoBarraHifen()).ComRenavam(reboque.Veiculo.Renavam)
              .ComTara(reboque.Veiculo.Tara).ComCapKG(reboque.Veiculo.CapacidadeKg).ComCapM3(reboque.Veiculo.CapacidadeM3)
              .ComUf(reboque.Veiculo.Uf.Sigla).ComCodAgPorto(reboque.CodigoAgendamentoPorto.IsEmptyUseNull())
              .ComtpCar(((int)reboque.Veiculo.TipoCarroceria).ToString("00"))
              .ComProp(cpfCnpjEmitente.Equals(cpfCnpjProprietario) ? null : PropMDFeProjection.Morfar(reboque.Proprietario));

            return veicReboque;
        }

        public static List<VeicReboque> MorfarCollection(this IEnumerable<Reboque> reboques, string cpfCnpjEmitente)
        {
            List<Reboque> reboquesList = reboques.ToListEmptyWhenNull();

            // Unlike the Farmácia Popular helpers, no trailers gives null rather than an empty
            // list, so callers must handle null.
            return !reboquesList.Any() ? null : reboquesList.Select(item => item.Morfar(cpfCnpjEmitente)).ToList();
        }
    }
}
