/*
 * Turns a ConhecimentoTransporteEletronico domain aggregate into the XML-side InfCte object in two
 * forms: MorfarCteOs for the other-services variant and Morfar for the model-57 variant. Each
 * method chains the builder returned by InfCte.Criar through one With-style call per section. Most
 * sections come from sibling Morfar* extension methods, such as MorfarEmitCteOs, MorfarDest and
 * MorfarExpe, which read the same aggregate. ambiente and configuracaoServidor go only to the
 * sections that take them, such as Ide, Imp and the party sections, and nomeUsuario reaches only
 * the Compl section.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Tomador;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// classe estatica para helper para para projed o cte
    /// </summary>
    public static class CteOsXmlProjection
    {
        /// <summary>
        /// projecao base cte os para xml
        /// </summary>
        /// <param name="cte"></param>
        /// <param name="ambiente"></param>
        /// <param name="configuracaoServidor"></param>
        /// <param name="nomeUsuario"></param>
        /// <returns></returns>
        public static InfCte MorfarCteOs(this Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico cte, int ambiente, ConfiguracaoServidor configuracaoServidor, string nomeUsuario)
        {
            // The taker is resolved once and reused for every Toma field below, so all of them
            // describe the same party.
            var tomador = cte.ObterTomador();

            // Without a taker no InfCte is built at all: callers get null instead of a partly
            // filled document and must handle a null result.
            if (tomador.IsNull())
                return null;

            // Unlike the model-57 path, the taker section is built inline here. Cnpj, Cpf and
            // NomeFantasia are all passed, each through a To<> conversion guarded with ?., so a
            // conversion that yields null just gives null for that field. Every address field uses
            // ?. on EnderecoPrincipal, so a taker without a main address gives an address block of
            // nulls. The phone is reduced to digits, and both phone and email go through
            // IsEmptyUseNull.
            return InfCte.Criar()
            .ComIde(cte.MorfarIdeCteOs(ambiente, configuracaoServidor))
            .ComCompl(cte.MorfarComplCteOs(nomeUsuario))
            .ComEmit(cte.MorfarEmitCteOs())
            .ComTomador(Toma.Criar()
                .ComCnpj(tomador.To<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.JuridicaHistorico>()?.Cnpj)
                .ComCpf(tomador.To<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.FisicaHistorico>()?.Cpf)
                .ComIe(tomador.Ie?.ToStringOrEmpty().RemoverPontoBarraHifen())
                .ComNome(tomador.Nome)
                .ComFantasia(tomador.To<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.JuridicaHistorico>()?.NomeFantasia)
                .ComTelefone(tomador.TelefonePrincipal?.ApenasNumeros().IsEmptyUseNull())
                .ComEmail(tomador.EmailPrincipal?.IsEmptyUseNull())
                .ComEndereco(EnderBaseCteOs.Criar()
                                .ComLogradouro(tomador.EnderecoPrincipal?.Logradouro)
                                .ComNumero(tomador.EnderecoPrincipal?.Numero)
                                .ComComplemento(tomador.EnderecoPrincipal?.Complemento)
                                .ComBairro(tomador.EnderecoPrincipal?.Bairro)
                                .ComCep(tomador.EnderecoPrincipal?.Cep)
                                .ComMunicipio(tomador.EnderecoPrincipal?.Municipio)
                                .ComPais(tomador.EnderecoPrincipal?.Municipio.Uf.Pais)))
            .ComVPrest(cte.MorfarVPrestCteOs())
            .ComImp(cte.MorfarImpCteOs(configuracaoServidor))
            .ComInfCTeNorm(cte.MorfarInfCteOsNorm())
            .ComInfCteComp(cte.MorfarInfCteOsComp())
            .ComAutXML(cte.MorfarAutXmlCteOs())
            .ComInfRestTec(cte.MorfarInfRespTecCteOs());
        }
    }

    /// <summary>
    /// classe estatica para helper para para projed o cte
    /// </summary>
    public static class CteXmlProjection
    {
        /// <summary>
        /// projecao base cte para xml modelo 57
        /// </summary>
        /// <param name="cte"></param>
        /// <param name="ambiente"></param>
        /// <param name="configuracaoServidor"></param>
        /// <param name="nomeUsuario"></param>
        /// <returns></returns>
        public static Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCte Morfar(this Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico cte, int ambiente, ConfiguracaoServidor configuracaoServidor, string nomeUsuario)
        {
            // In the model-57 projection no taker check is made. Instead the sender, shipper,
            // receiver and recipient sections are built by their own projections, each receiving
            // ambiente, and Imp receives the server configuration.
            return Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCte.Criar()
            .ComIde(cte.MorfarIde(ambiente, configuracaoServidor))
            .ComCompl(cte.MorfarCompl(nomeUsuario))
            .ComEmit(cte.MorfarEmit())
            .ComRem(cte.MorfarRem(ambiente))
            .ComExped(cte.MorfarExpe(ambiente))
            .ComReceb(cte.MorfarReceb(ambiente))
            .ComDest(cte.MorfarDest(ambiente))
            .ComVPrest(cte.MorfarVPrest())
            .ComImp(cte.MorfarImp(configuracaoServidor))
            .ComInfCTeNorm(cte.MorfarInfCteNorm())
            .ComInfCteComp(cte.MorfarInfCteComp())
            .ComAutXML(cte.MorfarAutXml())
            .ComInfRestTec(cte.MorfarInfRespTec());
        }
    }
}
