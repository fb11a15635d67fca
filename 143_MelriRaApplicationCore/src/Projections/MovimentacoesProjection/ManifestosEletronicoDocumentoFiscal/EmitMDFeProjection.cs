/*
 * Builds the issuer Emit block from a company Pessoa, taking its CpfCnpj, Ie number, name and
 * trade name, and its address from the Carteira.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Emitente;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class EmitMDFeProjection
    {
        public static Emit MorfarEmit(this Pessoa empresa)
        {
            return Emit
                .Criar()
                .ComCpfCnpj(empresa.CpfCnpj.RemoveCaracteresAlfanumerico())
                .ComIe(empresa.Carteira.Ie?.Numero)
                .ComNome(empresa.Nome)
                .ComFantasia(empresa.To<Juridica>()?.NomeFantasia)
                .ComEndereco(empresa.Carteira.Morfar());
        }
    }
}
