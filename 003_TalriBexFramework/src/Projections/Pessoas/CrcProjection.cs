/*
 * Builds a domain Contabilista from a CRC registration and the accounting firm's CNPJ. It returns
 * null when the CRC is the null object or when tipoContabilista is false.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;


namespace TalriBex.Framework.Projections.Pessoas
{
    public static class CrcProjection
    {
        public static Contabilista Morfar(this Crc crc, Cnpj cnpj, bool tipoContabilista)
        {
            return !crc.Is<CrcNull>() && tipoContabilista
                   ? FluentFactory<ContabilistaFactory>.Init()
                                                       .SetarCnpjContabilidade(cnpj.Numero)
                                                       .SetarNumeroCRC(crc.Numero)
                                                       .SetarUfCRC(UFValueObjectService.ObterPorSigla(crc.Uf))
                                                       .Criar()
                   : null;
        }
    }
}
