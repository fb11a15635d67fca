/*
 * Builds the MDF-e traction vehicle element (VeicTracao) from a domain VeiculoTracao. It follows
 * the trailer mapping, adding the wheel type and the driver list, and it has no port scheduling
 * code.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class VeicTracaoMDFeProjection
    {
        /// <summary>
        /// Uses the same owner rule as the trailer: when the stripped owner document equals
        /// cpfCnpjEmitente, no Prop block is set.
        /// </summary>
        public static VeicTracao Morfar(this VeiculoTracao veiculo, string cpfCnpjEmitente)
        {
            string cpfCnpjProprietario = veiculo.Proprietario?.Documento.RemoveCaracteresAlfanumerico() ?? string.Empty;

            // Body and wheel types are both formatted as two digits: a wheel type of 1 becomes
            // "01". Drivers are converted by CondutorMDFeProjection.MorfarCondutorCollection.
            VeicTracao veicTracao = VeicTracao.Criar()
               .ComPlaca(veiculo.Veiculo.Placa.RemoverPontoBarraHifen()).ComRenavam(veiculo.Veiculo.Renavam).ComTara(veiculo.Veiculo.Tara)
               .ComCapKG(veiculo.Veiculo.CapacidadeKg).ComCapM3(veiculo.Veiculo.CapacidadeM3)
               .ComUf(veiculo.Veiculo.Uf.Sigla).ComtpCar(((int)veiculo.Veiculo.TipoCarroceria).ToString("00"))
               .ComtpRod(((int)veiculo.Veiculo.TipoRodado).ToString("00"))
               .ComProp(cpfCnpjEmitente.Equals(cpfCnpjProprietario) ? null : PropMDFeProjection.Morfar(veiculo.Proprietario))
               .ComCondutor(CondutorMDFeProjection.MorfarCondutorCollection(veiculo.Condutores));

            return veicTracao;
        }
    }
}
