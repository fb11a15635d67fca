/*
 * Builds a domain Endereco from the issuer address group of an imported NF-e, and returns null
 * when that group is absent so callers such as the supplier wallet projection can pass the result
 * straight through. Municipality and country come from lookup services keyed by the IBGE
 * municipality code and the BACEN country code.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class EnderecoProjection
    {
        public static Endereco Morfar(this EnderEmit enderEmit)
        {
            // Text fields become empty strings rather than null, and a missing CEP is stored as
            // eight zeros.
            return enderEmit.IsNull() ? null : FluentFactory<EnderecoFactory>.Init()
                .SetarNumero(enderEmit.nro.ToStringEmptyWhenNull())
                .SetarLogradouro(enderEmit.xLgr.ToStringEmptyWhenNull())
                .SetarComplemento(enderEmit.xCpl.ToStringEmptyWhenNull())
                .SetarBairro(enderEmit.xBairro.ToStringEmptyWhenNull())
                .SetarCep(enderEmit.stringCep.IsNullUse("00000000"))
                .SetarMunicipio(MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(enderEmit.cMun))
                .SetarPais(PaisValueObjectService.ObterPaisPorCodigoBacen(enderEmit.cPais))
                .Criar();
            }
    }
}
