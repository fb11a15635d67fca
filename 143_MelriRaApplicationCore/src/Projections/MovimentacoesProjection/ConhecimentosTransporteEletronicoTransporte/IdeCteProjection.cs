/*
 * Builds the Ide block of a standard transport document, including the tomador group. Like the
 * outros-serviços variant, it returns null when ObterTomador finds nobody, then fills the Ide
 * builder from the document, company and server configuration. A second fluent factory builds the
 * tomador group from the same person. CNPJ and fantasy name are filled through a JuridicaHistorico
 * conversion and CPF through a FisicaHistorico one, and address fields come from the main address
 * with null-conditional access. The finished tomador group is attached to the Ide last.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class IdeCteProjection
    {
        public static Ide MorfarIde(this ConhecimentoTransporteEletronico cte, int ambiente, ConfiguracaoServidor configuracaoServidor)
        {
            var tomador = cte.ObterTomador();

            // Returning early here matters because the rest of the method dereferences tomador
            // without further checks.
            if (tomador.IsNull()) return null;

            var ide = Ide.Criar()
                .ComMunicipio(cte.Empresa.EnderecoPrincipal.Municipio)
                .ComCfop(cte.OperacaoFiscal.Cfop.Codigo)
                .ComNaturezaOperacao(cte.NaturezaOperacao)
                .ComModelo("57")
                .ComSerie(Convert.ToInt32(HelperString.ApenasNumeros(cte.Serie)))
                .ComNumeroCt(cte.Numero)
                .ComDataHoraEmissao(cte.DataHoraEmissao)
                .ComTipoImpressao(cte.TipoImpressao)
                .ComTipoEmissao((int)configuracaoServidor.NFe.ObterTipoEmissaoCTe())
                .ComTipoAmbiente(ambiente)
                .ComTipoCte((int)cte.Tipo)
                .ComMunicipioEnvio(cte.Empresa.EnderecoPrincipal.Municipio)
                .ComTipoServico(cte.TipoServico)
                .ComMunicipioInicioPrestacao(cte.MunicipioInicio)
                .ComMunicipioFimPrestacao(cte.MunicipioFim)
                .ComDetalheRetirada(cte.ObservacoesRetirada.IsEmptyUseNull())
                .ComIndicadorPapelTomador(tomador.IndicadorIeDestinatario.Codigo)
                .ComIndicadorGlobalizado(cte.TipoGlobalizado);

            var tomaFactory = FluentFactory<TomaFactory>.Init();

            // The ?. accesses below treat a failed To<T> conversion as null, so only the matching
            // one of CNPJ or CPF receives a value.
            var beneficiario = tomador.To<JuridicaHistorico>();

            var toma = tomaFactory.SetarTipoTomador(cte.TipoTomador)
                .SetarCNPJ(beneficiario?.Cnpj)
                .SetarCPF(((PessoaHistorico) tomador.To<FisicaHistorico>())?.Cpf)
                .SetarIE(tomador.Ie?.ToStringOrEmpty().RemoverPontoBarraHifen())
                .SetarNome(tomador.Nome)
                .SetarFantasia(tomador.To<JuridicaHistorico>()?.NomeFantasia)
                .SetarTelefone(tomador.TelefonePrincipal?.ApenasNumeros().IsEmptyUseNull())
                .SetarEmail(tomador.EmailPrincipal?.IsEmptyUseNull())
                .SetarEndereco(EnderBase.Criar()
                    .ComLogradouro(tomador.EnderecoPrincipal?.Logradouro)
                    .ComNumero(tomador.EnderecoPrincipal?.Numero)
                    .ComComplemento(tomador.EnderecoPrincipal?.Complemento)
                    .ComBairro(tomador.EnderecoPrincipal?.Bairro)
                    .ComCep(tomador.EnderecoPrincipal?.Cep)
                    .ComMunicipio(tomador.EnderecoPrincipal?.Municipio)
                    .ComPais(tomador.EnderecoPrincipal?.ObterPais()))
                .Criar();

            // The tomador group is set on the same Ide built above, which is then returned.
            return ide.ComTomador(toma);
        }
    }
}
