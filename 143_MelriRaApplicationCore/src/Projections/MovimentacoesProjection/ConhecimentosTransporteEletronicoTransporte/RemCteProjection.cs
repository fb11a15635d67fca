/*
 * Builds the Rem (sender) block of the CT-e document model from the remetente of a
 * ConhecimentoTransporteEletronico. It follows the same address, document, Ie, name and phone
 * steps as the recebedor block, and adds a trade name and an e-mail. Unlike MorfarReceb it has no
 * null guard, so both the remetente and its EnderecoPrincipal must be present before it is called.
 * The ambiente argument affects only the name.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Destinatario;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Expedidor;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Recebedor;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Remetente;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Rem = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Remetente.Rem;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class RemCteProjection
    {
        public static Rem MorfarRem(this ConhecimentoTransporteEletronico cte, int ambiente)
        {
            return Rem
               .Criar()
               .ComEndereco(
                   EnderBase
                       .Criar()
                       .ComLogradouro(cte.Remetente.EnderecoPrincipal.Logradouro)
                       .ComNumero(cte.Remetente.EnderecoPrincipal.Numero)
                       .ComComplemento(cte.Remetente.EnderecoPrincipal.Complemento)
                       .ComBairro(cte.Remetente.EnderecoPrincipal.Bairro)
                       .ComMunicipio(cte.Remetente.EnderecoPrincipal.Municipio)
                       .ComPais(cte.Remetente.EnderecoPrincipal.ObterPais())
                       .ComCep(cte.Remetente.EnderecoPrincipal.Cep)
               )
               .ComFantasia(cte.Remetente.To<JuridicaHistorico>()?.NomeFantasia)
               .ComDocumento(cte.Remetente.CpfCnpj, cte.Remetente.IsCpf, cte.Remetente.IsCnpj)
               .ComIe(cte.Remetente.Ie.ToStringOrEmpty().RemoverPontoBarraHifen())
               .ComNome(ambiente == 2
                    ? "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL"
                    : cte.Remetente.Nome)
               .ComTelefone(
                    cte.Remetente.TelefonePrincipal.ApenasNumeros().IsEmptyUseNull())
               .ComEmail(cte.Remetente.EmailPrincipal.IsEmptyUseNull());
        }
    }
}
