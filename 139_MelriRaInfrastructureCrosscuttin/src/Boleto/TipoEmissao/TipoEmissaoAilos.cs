/*
 * Maps an Ailos emission code to a fixed Codigo and description when constructed.
 * CarregarTipoEmissao casts the int to EnumTipoEmissaoAilos. CooperativaEmite gives Codigo 1,
 * CooperadoEmite gives 2, and any other value takes the default, also 2.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoAilos : AbstractTipoEmissao
    {
        public TipoEmissaoAilos(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // Errors from CarregarTipoEmissao arrive already wrapped, so they end up nested
                // twice under "Erro ao carregar objeto".
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoAilos)idCodigo)
                {
                    case EnumTipoEmissaoAilos.CooperativaEmite:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoAilos.CooperativaEmite);
                        break;

                    case EnumTipoEmissaoAilos.CooperadoEmite:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoAilos.CooperadoEmite);
                        break;

                    default:

                        // The default copies CooperadoEmite's code 2 but sets a fixed text rather
                        // than a lookup.
                        this.Codigo = 2;
                        this.Descricao = "Cooperado Emite";
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }
    }
}
