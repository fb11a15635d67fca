/*
 * Builds the identification block (Ide) of an outros-serviços transport document from a
 * ConhecimentoTransporteEletronico, as an extension method. It reads the tomador first and returns
 * null when there is none. Otherwise it chains the Ide builder with values from the document, its
 * company address and the server configuration.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class IdeCteOsProjection
    {
        public static Ide MorfarIdeCteOs(this ConhecimentoTransporteEletronico cte, int ambiente, ConfiguracaoServidor configuracaoServidor)
        {
            var tomador = cte.ObterTomador();

            // A missing tomador yields null instead of an Ide, so callers must handle a null
            // result. The tomador is needed further down for its IE indicator.
            if (tomador.IsNull()) return null;

            return Ide.Criar()
                .ComMunicipio(cte.Empresa.EnderecoPrincipal.Municipio)
                .ComCfop(cte.OperacaoFiscal.Cfop.Codigo)
                .ComNaturezaOperacao(cte.NaturezaOperacao)
                .ComModelo("67")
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
                .ComIndicadorPapelTomador(tomador.IndicadorIeDestinatario.Codigo)
                .ComPercurso(cte.ConhecimentoTransporteEletronicoOutrosServicos.Percursos.MorfarCollection());
        }
    }
}
