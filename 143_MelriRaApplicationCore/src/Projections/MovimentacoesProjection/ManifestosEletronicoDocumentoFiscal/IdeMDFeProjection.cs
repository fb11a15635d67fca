/*
 * Builds the identification block Ide of a manifest from three sources. The UF code comes from the
 * company's main address. The environment and emission type come from the NFe section of the
 * server configuration. Everything else comes from the manifest itself.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Identificacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class IdeMDFeProjection
    {
        public static Ide MorfarIde(this ManifestoEletronicoDocumentoFiscal mdfe, Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            return Ide
                    .Criar()
                    .ComNaoDeveGerarTipoTransportador(mdfe.TipoTransportador == 0)
                    .ComCodigoUf(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                    .ComTipoAmbiente((int)configuracaoServidor.NFe.TipoAmbiente.Tipo)
                    .ComTipoEmitente(mdfe.TipoEmitente)
                    .ComTipoTransportador(mdfe.TipoTransportador)
                    .ComModelo("58")
                    .ComSerie(Convert.ToInt32(mdfe.Serie.ApenasNumeros()))
                    .ComNumeroMDF(mdfe.Numero)
                    .ComDataHoraEmissao(mdfe.DataHoraEmissao)
                    .ComTipoEmissao(configuracaoServidor.NFe.TipoEmissaoMDFe.Valor)
                    .ComUfInicio(mdfe.UfInicial.Sigla)
                    .ComUfFim(mdfe.UfFinal.Sigla)
                    .ComMunicipiosCarregamento(mdfe.MunicipiosCarregamento.MorfarCollectionInfMunCarrega())
                    .ComPercursos(mdfe.Percursos.MorfarCollection())
                    .ComDataHoraInicioViagem(mdfe.DataHoraInicioViagem);
        }
    }
}
