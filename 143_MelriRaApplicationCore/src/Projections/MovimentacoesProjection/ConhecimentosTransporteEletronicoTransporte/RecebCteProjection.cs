/*
 * Builds the Receb (recipient) block of the CT-e document model from the recebedor of a
 * ConhecimentoTransporteEletronico. The address comes from the recebedor's EnderecoPrincipal, and
 * the document comes from CpfCnpj together with its IsCpf and IsCnpj flags. The Ie and phone pass
 * through formatting helpers before being set. The ambiente argument affects only the name written
 * into the block.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Destinatario;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Expedidor;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Recebedor;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Remetente;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Receb = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Recebedor.Receb;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class RecebCteProjection
    {
        public static Receb MorfarReceb(this ConhecimentoTransporteEletronico cte, int ambiente)
        {
            // The recebedor is optional: when none is set, no Receb block is produced and the
            // method returns null.
            if (!cte.Recebedor.IsNotNull())
                return null;

            return Receb
                .Criar()
                .ComEndereco(
                    EnderBase
                        .Criar()
                        .ComLogradouro(cte.Recebedor.EnderecoPrincipal.Logradouro)
                        .ComNumero(cte.Recebedor.EnderecoPrincipal.Numero)
                        .ComComplemento(cte.Recebedor.EnderecoPrincipal.Complemento)
                        .ComBairro(cte.Recebedor.EnderecoPrincipal.Bairro)
                        .ComMunicipio(cte.Recebedor.EnderecoPrincipal.Municipio)
                        .ComPais(cte.Recebedor.EnderecoPrincipal.ObterPais())
                        .ComCep(cte.Recebedor.EnderecoPrincipal.Cep)
                )
                .ComDocumento(cte.Recebedor.CpfCnpj, cte.Recebedor.IsCpf, cte.Recebedor.IsCnpj)
                .ComIe(cte.Recebedor.Ie.ToStringOrEmpty().RemoverPontoBarraHifen())
                .ComNome(ambiente == 2
                    ? "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL"
                    : cte.Recebedor.Nome)
                .ComTelefone(
                    cte.Recebedor.TelefonePrincipal.ApenasNumeros().IsEmptyUseNull());

        }
    }
}
